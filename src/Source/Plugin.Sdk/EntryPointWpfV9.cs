/*
 * Starts the plug-in in the constructor and stops it in Dispose. Construction builds a Serilog
 * file logger, then an Autofac container from the SDK's registrations (PreBuild) followed by the
 * plug-in's own, resolves each [Precreation] class once, registers any cheque task processor among
 * them with the host, and calls Run last. Host registrations collect in one CompositeDisposable,
 * which Dispose releases between stopping the plug-in and disposing the container.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reflection;
using Autofac;
using Autofac.Features.ResolveAnything;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.Services;
using Resto.Front.Api;
using Resto.Front.Api.Devices;
using Serilog;
using TerminalService.Sdk;
using TerminalService.Sdk.Interfaces;

namespace Plugin.Sdk
{
    /// <summary>
    /// The class that iikoFront creates and disposes: starts the plug-in in its Autofac container and stops it.
    /// </summary>
    public abstract class EntryPointWpfV9<TPlugin, TConstants> : Resto.Front.Api.IFrontPlugin
        where TPlugin : Interfaces.IFrontPlugin, new()
        where TConstants : class, IGeneralConstantsService, new()
    {
        private readonly TPlugin _plugin = new TPlugin();
        private readonly TConstants _constants = new TConstants();
        private readonly CompositeDisposable _subscription = new CompositeDisposable();
        private readonly GeneralTerminalInfo _terminalInfo;
        private readonly ILogger _logger;
        private readonly IContainer _container;
        /// <summary>
        /// Set by PreBuild; if an override skips the base call it stays empty and nothing is
        /// precreated.
        /// </summary>
        private Type[] _precreationTypes = Type.EmptyTypes;

        protected EntryPointWpfV9()
        {
            var assembly = typeof(TPlugin).Assembly;
            // For an assembly Plugin.dll the log is Plugin.log in this same folder, which also
            // serves as the configuration folder.
            var folder = Path.GetDirectoryName(assembly.Location);

            _terminalInfo = new GeneralTerminalInfo { ConfigurationFolder = folder };
            _logger = GetLoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(Path.Combine(folder, assembly.GetName().Name + ".log"))
                .CreateLogger();

            // The plug-in registers after PreBuild, so under Autofac's rule that the last
            // registration wins it can replace any SDK service.
            var builder = PreBuild(new ContainerBuilder(), assembly);
            _plugin.Configuration(builder);
            _container = builder.Build();

            _logger.Information("Plug-in {Version} started, tags {@Tags}", _constants.ReleaseVersion,
                _plugin.GetTags(_container));

            // Creates each single instance at start rather than on first use; a failed resolve
            // throws out of the constructor.
            foreach (var instance in _precreationTypes.Select(_container.Resolve))
            {
                if (instance is IChequeTaskProcessor processor)
                {
                    _subscription.Add(PluginContext.Operations.RegisterChequeTaskProcessor(processor));
                }
            }

            _plugin.Run(_container, _subscription);
        }

        protected abstract LoggerConfiguration GetLoggerConfiguration();

        /// <summary>Registers what the SDK provides and the plug-in's [Precreation] classes.</summary>
        public virtual ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
        {
            _precreationTypes = assembly.GetTypes().Where(t => t.IsDefined(typeof(PrecreationAttribute))).ToArray();

            builder.RegisterInstance(_logger).As<ILogger>();
            builder.RegisterInstance(_constants).AsSelf().As<IGeneralConstantsService>();
            builder.RegisterInstance(_terminalInfo);
            builder.RegisterInstance(LocalTerminalService.Instance).As<ITerminalService>();
            builder.RegisterType<DialogService>().As<IDialogService>().SingleInstance();
            builder.RegisterTypes(_precreationTypes).AsSelf().AsImplementedInterfaces().SingleInstance();
            // Lets DialogService resolve a view model, or any concrete class, that was never
            // registered.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());

            return builder;
        }

        public void Dispose()
        {
            // Stop runs while the container and the host registrations still exist.
            _plugin.Stop(_container);
            _subscription.Dispose();
            _logger.Information("Plug-in stopped");
            _container.Dispose();
        }
    }
}
