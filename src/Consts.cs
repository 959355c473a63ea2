/*
 * Compile-time values shared across the plugin: the license module id for the attribute, logging
 * endpoints, and the project, source and release values used to tag log output.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://<sentry-public-key>@sentry.example/15";
        public const string ElkUrl = "https://elk.logs.example";
        public const string ReleaseVersion = "10.10.13";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sailplay";
        public const string SourceName = "plugin";
        public const string PluginName = "Plugin.SailPlayPlugin";
    }
}
