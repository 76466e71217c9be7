/*
 * Drives the AppsFlyer SDK on Android: Initialize runs a one-time sequence that first sets privacy
 * options and the customer user id off the UI thread, then on the UI thread registers a conversion
 * listener, starts tracking and sends an install event. The listener's four events are forwarded
 * to handlers inherited from AppsFlyerBase, which also receives the config, streams and services
 * given to the constructor. Each stage catches its own exceptions and reports them to both the
 * feature error stream and the logger instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Slots.Android;
using Com.Appsflyer;
using Core.Events;

using Java.Lang;
using Java.Util;
using XLog;
using Slots.Android.Common;
using Slots.Common.Analytics.EventStreaming.Ab;
using Slots.Common.AppsFlyer;
using Slots.Common.Analytics;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Analytics.Events;
using Slots.Common.Builders;
using Slots.Common.Config;
using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;
using Core.Utils;
using Slots.Common.Notifications.Analytics;

using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace Slots.Android
{
    public class AppsFlyerAndroidService : AppsFlyerBase
    {
        protected Activity _activity;
        private static readonly Logger Log = LogManager.Default.GetLogger("AndroidAppsFlyer", null);
        private UserSettings _settings;
        private readonly IFeaturesErrorsEventStream _errorLogger;
        private Task _initializeTask;

        public AppsFlyerAndroidService(Activity activity, DynamicConfig config, UserSettings settings, IFeaturesErrorsEventStream errorLogger, IEventStream eventStream, ILantavexDeviceInfo lantavexDeviceInfo,
            IIdService idService, IDeepLinkHandler deepLinkHandler,
            LoadingFunnelIdProvider loadingFunnelIdProvider)
            : base(config, errorLogger, eventStream, lantavexDeviceInfo, idService, deepLinkHandler, loadingFunnelIdProvider)
        {
            _activity = activity;
            _settings = settings;
            _errorLogger = errorLogger;
            // Runs after _activity is set; the GetAppsflyerId override below needs _activity to be
            // non-null.
            SetAppsflyerId();
        }

        public override Task Initialize()
        {
            // The first call starts InitializeOnce and caches its task; later calls return that
            // same task, so setup happens once. Since InitializeOnce catches its own exceptions,
            // the task completes normally even when setup fails.
            return _initializeTask ?? (_initializeTask = InitializeOnce());
        }

        protected override string GetAppsflyerId()
        {
            return AppsFlyerLib.Instance.GetAppsFlyerUID(_activity);
        }

        protected override string GetSdkVersion()
        {
            return AppsFlyerLib.Instance.SdkVersion;
        }

        private async Task InitializeOnce()
        {
            try
            {
                await SetupTracking();
                // RunOnUiThread posts StartTracking when called from another thread, so the
                // initialization task may complete before tracking has started.
                _activity.RunOnUiThread(StartTracking);
            }
            catch (Exception e)
            {
                _errorLogger.LogFeatureError(
                    GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED,
                    "Error on InitializeOnce",
                    e);

                Log.Error("Tracking initialization failed.", e);
            }
        }

        private Task SetupTracking()
        {
           // Applied before StartTracking runs because InitializeOnce awaits this task first; IMEI
           // and Android ID collection are turned off and the customer user id is the stored
           // settings Guid.
           return TaskUtils.Run(() => {
                var instance = AppsFlyerLib.Instance;
                instance.SetCollectIMEI(false);
                instance.SetCollectAndroidID(false);
                instance.SetCustomerUserId(_settings.Guid);
            });
        }

        private void StartTracking()
        {
            try
            {
                // A new listener is created per call; its events route conversion and attribution
                // results to the base-class handlers.
                var conversionListener = new AppsFlyerConversionListener();
                conversionListener.ConversionDataSuccess += OnConversionDataSuccessInternal;
                conversionListener.ConversionDataFail += OnConversionDataFailInternal;
                conversionListener.AppOpenAttribution += OnAppOpenAttributionInternal;
                conversionListener.AttributionFailure += OnAttributionFailureInternal;
                AppsFlyerLib.Instance.RegisterConversionListener(_activity, conversionListener);
                AppsFlyerLib.Instance.StartTracking(_activity.Application, GetAppsFlyerDevId());
            }
            catch (Exception e)
            {
                _errorLogger.LogFeatureError(
                    GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED,
                    "Error on StartTracking",
                    e);

                Log.Error("Failed to initialize AppsFlyer.", e);
            }

            // Runs even when registration or start failed above, since it sits outside that try
            // block.
            TrackInstall();
        }

        private void TrackInstall()
        {
            try
            {
                AppsFlyerLib.Instance.TrackEvent(_activity, null, null);
            }
            catch (Exception e)
            {
                _errorLogger.LogFeatureError(
                    GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED,
                    "Error on TrackInstall",
                    e);

                Log.Error("Failed to track AppsFlyer installation event.", e);
            }
        }

        /// <summary>
        /// Reads the is_first_launch entry: a missing key or a value bool.TryParse rejects is
        /// logged and treated as false, e.g. "True" gives true while "1" gives false.
        /// </summary>
        public override bool CheckFirstLaunch(IDictionary<string, string> data)
        {
            if (!data.ContainsKey("is_first_launch"))
            {
                Log.Error("Missing is_first_launch field");
                return false;
            }

            if (bool.TryParse(data["is_first_launch"], out var parsedValue))
            {
                return parsedValue;
            }
            else
            {
                Log.Error("Failed to parse is_first_launch: " + data["is_first_launch"]);
                return false;
            }
        }
    }
}
