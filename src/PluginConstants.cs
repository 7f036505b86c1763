/// <summary>
/// Application name used in tracked page paths and in the editor project check, plus Android banner
/// and interstitial ad unit ids.
/// </summary>
static internal class PluginConstants
{
    public const string APPLICATION_NAME = "PlanningCraps";

    // Advertising
    public const string ANDROID_ADMOB_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
    public const string ANDROID_ADMOB_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";
}
