/*
 * Checks the configuration path against real files: defaults and saved values on load, a pushed
 * configuration being saved and answered with an enabled attribute, a failing attribute update
 * being logged, the configurator view model reading saved values, and a dialog failure reaching
 * the caller. Every service gets a new cache, so a second service reads the file and not the first
 * one's memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using LazyCache;
using Plugin.App.Models.Configs;
using Plugin.App.Services.SailPlay;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Models;
using Plugin.Sdk.Wpf.Services;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using TerminalService.Sdk;
using Xunit;

namespace SailPlay.Front.Plugin.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so each test starts with its own empty
        /// folder.
        /// </summary>
        private readonly GeneralTerminalInfo _terminalInfo = new GeneralTerminalInfo
        {
            ConfigurationFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName
        };

        private readonly LogSink _log = new LogSink();

        private PluginConfigurationService NewService(LocalTerminalService terminalService) =>
            new PluginConfigurationService(terminalService, _terminalInfo, new CachingService(),
                new LoggerConfiguration().WriteTo.Sink(_log).CreateLogger());

        [Fact]
        public void LoadGivesDefaultsWithoutAFileAndWhatWasSavedAfterwards()
        {
            var service = NewService(new LocalTerminalService());
            var defaults = service.Load();
            Assert.True(defaults.DarkMode);
            Assert.Equal("https://example.local", defaults.Server);

            service.Save(new PluginConfig { Server = "https://saved", ApiKey = "key", PluginDisabled = true });

            // DarkMode was left unset when saving, so it comes back false rather than the default
            // true: the file replaces the defaults instead of being merged with them.
            var loaded = NewService(new LocalTerminalService()).Load();
            Assert.Equal(("https://saved", "key", false, true),
                (loaded.Server, loaded.ApiKey, loaded.DarkMode, loaded.PluginDisabled));
        }

        [Theory]
        [InlineData(true, "false")]
        [InlineData(false, "true")]
        public void PushedConfigurationIsSavedAndAnsweredWithEnabledAttribute(bool disabled, string enabled)
        {
            var terminalService = new LocalTerminalService();
            // Constructing it is enough: the constructor subscribes to this terminal service, and
            // the push below reaches that subscription.
            NewService(terminalService);

            // For disabled true the JSON ends in "PluginDisabled":true; ToLower turns bool's
            // "True" into the lower-case literal that JSON needs.
            terminalService.PushConfiguration($"{{\"Server\":\"https://pushed\",\"PluginDisabled\":{disabled.ToString().ToLower()}}}");

            var saved = NewService(new LocalTerminalService()).Load();
            Assert.Equal(("https://pushed", disabled), (saved.Server, saved.PluginDisabled));
            Assert.Equal(enabled, terminalService.Attributes["Plugin.Configuration.Enabled"]);
        }

        [Fact]
        public void FailedAttributeUpdateIsLoggedNotThrown()
        {
            // Its UpdateAttributesAsync returns a faulted task instead of writing attributes.
            var terminalService = new UnreachableTerminalService();
            NewService(terminalService);

            terminalService.PushConfiguration("{\"Server\":\"https://pushed\"}");

            // The save still happens, and the failure shows up as an Error event naming the
            // attribute rather than as an exception from the push.
            Assert.Equal("https://pushed", NewService(new LocalTerminalService()).Load().Server);
            Assert.Contains(_log, e => e.Level == LogEventLevel.Error &&
                                       e.RenderMessage().Contains("Plugin.Configuration.Enabled"));
        }

        [Fact]
        public void ConfiguratorLoadsTheSavedConfiguration()
        {
            var service = NewService(new LocalTerminalService());
            service.Save(new PluginConfig { Server = "https://saved", ApiKey = "key", PluginDisabled = true });

            // Only the logger and the configuration service are given; the assertion below
            // requires the constructor to read the saved values through that service.
            var viewModel = new ConfiguratorViewModel(Log.Logger, null, service, null, null);

            Assert.Equal(("https://saved", "key", false, true),
                (viewModel.Server, viewModel.ApiKey, viewModel.DarkMode, viewModel.PluginDisabled));
        }

        [Fact]
        public void NotificationThatCannotBeShownThrowsToTheCaller()
        {
            // No WPF under Mono: the window's failure on the dialog thread must reach the caller, not end the process.
            Assert.ThrowsAny<Exception>(() =>
                new DialogService(new ContainerBuilder().Build()).ShowNotification("title", "message", "button"));
        }

        /// <summary>
        /// A list that is also a Serilog sink, so Assert.Contains can search the captured events.
        /// </summary>
        private sealed class LogSink : List<LogEvent>, ILogEventSink
        {
            public void Emit(LogEvent logEvent) => Add(logEvent);
        }

        private sealed class UnreachableTerminalService : LocalTerminalService
        {
            public override Task UpdateAttributesAsync(IEnumerable<KeyValuePair<string, string>> attributes,
                CancellationToken token) => Task.FromException(new IOException("terminal service is not reachable"));
        }
    }
}
