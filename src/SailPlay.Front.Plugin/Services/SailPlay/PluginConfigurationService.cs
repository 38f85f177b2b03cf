/*
 * Plugin configuration stored in plugin_config.json and updated remotely through the terminal
 * service, with a default returned when nothing loads. On every configuration update it reports an
 * attribute to the terminal saying whether the plugin is enabled. It is registered as a singleton,
 * so the constructor makes the update subscription once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LazyCache;
using Serilog;
using TerminalService.Sdk.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Models;
using Plugin.Sdk.Services;

namespace Plugin.App.Services.SailPlay
{
    public sealed class PluginConfigurationService : RemoteConfigurationService<PluginConfig>
    {
        private readonly ITerminalService _terminalService;

        public PluginConfigurationService(
            ITerminalService terminalService,
            GeneralTerminalInfo terminalInfo,
            IAppCache appCache,
            ILogger logger)
            : base(terminalService, terminalInfo, appCache, logger)
        {
            _terminalService = terminalService;

            terminalService.SubscribeUpdateConfiguration<PluginConfig>(SendConfigurationMarker);
        }
        
        private void SendConfigurationMarker(PluginConfig config)
        {
            try
            {
                // A null config counts as enabled: only PluginDisabled == true yields "false".
                var message = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("Plugin.Configuration.Enabled",
                        config?.PluginDisabled == true ? "false" : "true")
                };

                // Blocks until the attribute update finishes. Any failure, including one wrapped
                // by Wait, lands in the catch and is only logged.
                _terminalService.UpdateAttributesAsync(message, CancellationToken.None).Wait();
            }
            catch (Exception e)
            {
                Logger?.Error("Не удалось отправить атрибут Plugin.Configuration.Enabled. " +
                              $"Ошибка: {e.Message}");
            }
        }

        protected override string ConfigFileName => "plugin_config.json";

        public override PluginConfig Load()
        {
            var config = base.Load();

            // Falls back to defaults when the base returns null, so this Load never hands back
            // null to callers such as the configurator.
            if (config == null)
            {
                config = GetDefaultConfig();
            }

            return config;
        }

        protected override PluginConfig GetDefaultConfig()
        {
            return new PluginConfig
            {
                DarkMode = true,
                Server = "https://example.local"
            };
        }
    }
}
