/*
 * Exposes the crash-reporting app identifier as a read-only property backed by a compile-time
 * constant.
 */
namespace BrivaRix.Android
{
    public static class AndroidHockeyConfig
    {
        private const string HockeyAppId_BrivaRixAndroid = "<HOCKEYAPP_APP_ID>";

        public static string HockeyAppId
        {
            get { return HockeyAppId_BrivaRixAndroid; }
        }
    }
}
