using System.Collections.Generic;
using System.Reactive.Disposables;
using Autofac;

namespace Plugin.Sdk.Interfaces
{
    /// <summary>
    /// The plug-in's own part, started and stopped by <see cref="EntryPointWpfV9{TPlugin,TConstants}"/>.
    /// </summary>
    public interface IFrontPlugin
    {
        /// <summary>Tags written with the plug-in's start line in its log.</summary>
        Dictionary<string, string> GetTags(IComponentContext context);

        /// <summary>
        /// Called before the container is built; these registrations override the SDK's.
        /// </summary>
        void Configuration(ContainerBuilder builder);

        /// <summary>
        /// What is added to subscription is disposed after Stop.
        /// </summary>
        void Run(IContainer container, CompositeDisposable subscription);

        /// <summary>
        /// The container is disposed after this returns.
        /// </summary>
        void Stop(IContainer container);
    }
}
