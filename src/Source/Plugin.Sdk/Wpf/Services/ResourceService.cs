using System.Windows;

namespace Plugin.Sdk.Wpf.Services
{
    /// <summary>
    /// Holds the plug-in's theme and gives it to its views.
    /// </summary>
    public class ResourceService
    {
        public ResourceDictionary Theme { get; } = new ResourceDictionary();

        /// <summary>
        /// Merges the shared Theme, so changes to it reach every view. Each call adds it once more.
        /// </summary>
        public void SetTheme(ResourceDictionary resources) => resources.MergedDictionaries.Add(Theme);
    }
}
