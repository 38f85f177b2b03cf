/*
 * Fixed settings the plugin SDK reads through IGeneralConstantsService: license module id, release
 * version and type, connection interval and component identification. Both const values are also
 * usable at compile time; the entry point's license attribute takes PluginLicense.
 */
using Plugin.Sdk.Interfaces;

namespace Plugin.App.Services
{
    public sealed class GeneralConstantsService : IGeneralConstantsService
    {
        public const int PluginLicense = 21016318;

        public const string Version = "0.3.0";

        public string SentryDsn => "https://SENTRY_PUBLIC_KEY@sentry.vendor.example/79";

        public string ReleaseType => "official";

        public int ConectionInterval => 60;

        public int PluginLicenseModuleId => PluginLicense;

        public string IikoUserPin => "IIKO_USER_PIN";

        public string ReleaseVersion => Version;

        public string ComponentKey => "iiko-braleria-transport-v9";

        public string ComponentToken => string.Empty;

        public bool MqConnection => true;
    }
}
