/*
 * Holds the constants the plugin shares: the license module id used by the attribute on
 * EntryPoint, the logging endpoints, and the project and release values attached to log events.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/41";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.1.70";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = nameof(TestPlugin);
    }
}
