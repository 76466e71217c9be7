/*
 * Early bootstrapper for the Google Play build. It gives the common base the Google device info
 * and sets up crash handling during platform tool initialization. PlatformToolsInitialize runs the
 * base setup first, then hands AndroidCrashHandler the activity, the crash-reporting ID, the crash
 * directory, asset storage, the HTTP client factory, device info, the event aggregator and a
 * version code builder. It also passes the update status and an activity finish action.
 */
using BrivaRix.Android;
using BrivaRix.Android.Common;
using ZALVETIA.Android.Common.Analytics;
using Monosyne.Platform.Android;
using Slots.Common.DeviceInfo;
using ZALVETIA.Android;

namespace ZALVETIA.Android
{
    public class AndroidEarlyBootstrapper : AndroidEarlyCommonBootstrapper
    {
        private readonly AndroidActivity _activity;

        public AndroidEarlyBootstrapper(AndroidActivity activity) : base(new AndroidGoogleLantavexDeviceInfo(activity, activity.Platform.DeviceInfo), activity)
        {
            _activity = activity;
        }

        protected override void PlatformToolsInitialize()
        {
            base.PlatformToolsInitialize();
            var versionCodeBuilder = new AndroidVersionCodeBuilder();
            AndroidCrashHandler.Initialize(_activity, AndroidHockeyConfig.HockeyAppId, GetCrashesDir (), _activity.Platform.FileSystem.AssetStorage,
                EarlyHttpClientFactory, DeviceInfo,  RootEventAggregator, versionCodeBuilder,
                VersionUpdateStatus, GetActivityFinishActionAccordingToSdkVersion());
        }
    }
}
