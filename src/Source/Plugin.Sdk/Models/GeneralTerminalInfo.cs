namespace Plugin.Sdk.Models
{
    /// <summary>
    /// What the SDK knows of the terminal that the plug-in runs on.
    /// </summary>
    public class GeneralTerminalInfo
    {
        /// <summary>The folder that the plug-in's configuration files go to.</summary>
        public string ConfigurationFolder { get; set; }
    }
}
