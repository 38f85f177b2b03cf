/*
 * Plug-in settings that the configuration service saves and loads as a JSON file.
 */
namespace Plugin.App.Models.Configs
{
    public class PluginConfig
    {
        public string Server { get; set; }

        public string ApiKey { get; set; }

        public bool DarkMode { get; set; }

        public bool PluginDisabled { get; set; }
    }
}
