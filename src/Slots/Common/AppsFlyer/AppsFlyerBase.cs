using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Config;
using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;
using XLog;

namespace Slots.Common.AppsFlyer
{
    /// <summary>
    /// The shared part of AppsFlyer install tracking: the SDK's id, the developer key from the
    /// settings, and what the attribution callbacks bring. A link found in the first launch's
    /// conversion data or in an app-open attribution goes to the deep link handler.
    /// </summary>
    public abstract class AppsFlyerBase : IAppsFlyerService
    {
        public const string DevKeyKey = "other:appsflyer_dev_key";

        /// <summary>
        /// The attribution fields that carry the link the player came through.
        /// </summary>
        private static readonly string[] LinkKeys = { "af_dp", "deep_link_value", "link" };

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppsFlyerBase));

        private readonly DynamicConfig _config;
        private readonly IFeaturesErrorsEventStream _errorLogger;
        private readonly IDeepLinkHandler _deepLinkHandler;

        protected AppsFlyerBase(DynamicConfig config, IFeaturesErrorsEventStream errorLogger, IEventStream eventStream,
            ILantavexDeviceInfo lantavexDeviceInfo, IIdService idService, IDeepLinkHandler deepLinkHandler,
            LoadingFunnelIdProvider loadingFunnelIdProvider)
        {
            _config = config;
            _errorLogger = errorLogger;
            _deepLinkHandler = deepLinkHandler;
        }

        /// <summary>
        /// The id the SDK gave this install, null until it gives one.
        /// </summary>
        public string AppsflyerId { get; private set; }

        public abstract Task Initialize();

        public abstract bool CheckFirstLaunch(IDictionary<string, string> data);

        protected abstract string GetAppsflyerId();

        protected abstract string GetSdkVersion();

        protected void SetAppsflyerId()
        {
            AppsflyerId = GetAppsflyerId();
            Log.Info($"AppsFlyer SDK {GetSdkVersion()}, id {AppsflyerId}");
        }

        /// <summary>
        /// The developer key the SDK starts tracking with; null when the settings have none.
        /// </summary>
        protected string GetAppsFlyerDevId()
        {
            return _config.GetValueSafe<string>(DevKeyKey);
        }

        protected void OnConversionDataSuccessInternal(IDictionary<string, string> data)
        {
            if (CheckFirstLaunch(data))
            {
                HandleLink(data);
            }
        }

        protected void OnAppOpenAttributionInternal(IDictionary<string, string> data)
        {
            HandleLink(data);
        }

        protected void OnConversionDataFailInternal(string error)
        {
            _errorLogger.LogFeatureError(GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED, "Conversion data failed: " + error, null);
        }

        protected void OnAttributionFailureInternal(string error)
        {
            _errorLogger.LogFeatureError(GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED, "Attribution failed: " + error, null);
        }

        private void HandleLink(IDictionary<string, string> data)
        {
            foreach (var key in LinkKeys)
            {
                if (data.TryGetValue(key, out var link) && !string.IsNullOrEmpty(link))
                {
                    _deepLinkHandler.HandleLink(new DeepLinkData(link, DeepLinkSources.Unknown));
                    return;
                }
            }
        }
    }
}
