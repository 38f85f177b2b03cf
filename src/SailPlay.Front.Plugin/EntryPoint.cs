/*
 * Entry point binding FrontPlugin and GeneralConstantsService to the generic WPF entry-point base.
 * The license attribute reads its id from GeneralConstantsService.PluginLicense, and the overrides
 * keep a bare logger configuration and the base pre-build.
 */
using System.Reflection;
using Autofac;
using Plugin.App.Services;
using Plugin.Sdk;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(GeneralConstantsService.PluginLicense)]
    public sealed class EntryPoint : EntryPointWpfV9<FrontPlugin, GeneralConstantsService>
    {
        protected override LoggerConfiguration GetLoggerConfiguration()
        {
            return new LoggerConfiguration();
        }

        public override ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
        {
            return base.PreBuild(builder, assembly);
        }
    }
}
