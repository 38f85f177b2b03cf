/*
 * Registers the plugin's services with Autofac, then at run time starts the remote configuration
 * service and adds a plugins-menu button that opens the configurator. Run relies on the
 * registrations made in Configuration. The button registration goes into the shared subscription,
 * so it is disposed together with it.
 */
using System.Collections.Generic;
using Autofac;
using LazyCache;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.App.Services;
using Plugin.App.Services.SailPlay;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;

namespace Plugin
{
    public class FrontPlugin : IFrontPlugin
    {
        public Dictionary<string, string> GetTags(IComponentContext context)
        {
            return new Dictionary<string, string>();
        }

        public void Configuration(ContainerBuilder builder)
        {
            builder.Register(_ => new CachingService()).As<IAppCache>().SingleInstance();
            builder.RegisterType<PluginConfigurationService>().As<RemoteConfigurationService<PluginConfig>>()
                .SingleInstance();

            builder.RegisterType<ViewService>().As<IViewService>().SingleInstance();
        }

        public void Run(IContainer container, System.Reactive.Disposables.CompositeDisposable subscription)
        {
            // Resolved only for its side effect: building the singleton subscribes it to
            // configuration updates.
            container.Resolve<RemoteConfigurationService<PluginConfig>>();

            subscription.Add(Resto.Front.Api.PluginContext.Operations.AddButtonToPluginsMenu("SailPlay",
                viewManager => container.Resolve<IViewService>().ShowSailPlayConfigurator(viewManager)));
        }

        public void Stop(IContainer container)
        {
        }
    }
}
