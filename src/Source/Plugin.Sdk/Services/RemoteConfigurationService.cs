/*
 * Keeps a configuration of type T as an indented JSON file in the terminal's configuration folder,
 * cached under its full path. Load reads the file only when the cache has no entry and gives null
 * if the file is absent. Save, which also receives each configuration the terminal service pushes,
 * rewrites the file and replaces the entry.
 */
using System.IO;
using LazyCache;
using Newtonsoft.Json;
using Plugin.Sdk.Models;
using Serilog;
using TerminalService.Sdk.Interfaces;

namespace Plugin.Sdk.Services
{
    /// <summary>
    /// A configuration kept as a JSON file, read through the cache; one that the terminal service pushes is saved.
    /// </summary>
    public abstract class RemoteConfigurationService<T> where T : class
    {
        private readonly GeneralTerminalInfo _terminalInfo;
        private readonly IAppCache _appCache;

        protected RemoteConfigurationService(ITerminalService terminalService, GeneralTerminalInfo terminalInfo,
            IAppCache appCache, ILogger logger)
        {
            _terminalInfo = terminalInfo;
            _appCache = appCache;
            Logger = logger;

            terminalService.SubscribeUpdateConfiguration<T>(Save);
        }

        protected ILogger Logger { get; }

        protected abstract string ConfigFileName { get; }

        private string ConfigPath => Path.Combine(_terminalInfo.ConfigurationFolder, ConfigFileName);

        /// <returns>The saved configuration, or null when there is none.</returns>
        public virtual T Load()
        {
            return _appCache.GetOrAdd(ConfigPath,
                () => File.Exists(ConfigPath) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(ConfigPath)) : null);
        }

        protected abstract T GetDefaultConfig();

        public void Save(T config)
        {
            File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(config, Formatting.Indented));
            // Replacing the entry means the next Load returns this object itself, without reading
            // the file back.
            _appCache.Add(ConfigPath, config);
            Logger?.Information("Configuration saved to {ConfigPath}", ConfigPath);
        }
    }
}
