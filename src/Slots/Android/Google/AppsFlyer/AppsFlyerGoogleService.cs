/*
 * Adapts the shared Android AppsFlyer service for the Google build. All constructor dependencies
 * pass straight to the base, and the only change is turning off Android ID collection once the
 * base initialization has completed.
 */
using System.Threading.Tasks;
using Android.App;
using System;
using Com.Appsflyer;
using Slots.Android.Google.AppsFlyer;
using Slots.Common;
using Slots.Common.DeepLinks;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Config;
using Slots.Common.DeviceInfo;
using AppsFlyerLib = Com.Appsflyer.AppsFlyerLib;

namespace Slots.Android.Google.AppsFlyer
{
    public class AppsFlyerGoogleService : AppsFlyerAndroidService
    {
        public AppsFlyerGoogleService(Activity activity, DynamicConfig config, UserSettings settings, IFeaturesErrorsEventStream errorLogger, IEventStream eventStream, ILantavexDeviceInfo lantavexDeviceInfo, IIdService idService, IDeepLinkHandler deepLinkHandler, LoadingFunnelIdProvider loadingFunnelIdProvider) : base(activity, config, settings, errorLogger, eventStream, lantavexDeviceInfo, idService, deepLinkHandler, loadingFunnelIdProvider)
        {
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            // This runs only after the awaited base task completes. If that task faults, the
            // exception propagates and this setting is never applied.
            AppsFlyerLib.Instance.SetCollectAndroidID(false);
        }
    }
}
