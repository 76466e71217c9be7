using System;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.Notifications.Remote;
using Slots.Common.Notifications.Remote.Appboy;
using XLog;

namespace ZALVETIA.Common.Notifications.Remote
{
    /// <summary>
    /// The shared part of the Appboy (Braze) push service: starting it once, naming the user to
    /// the service and flushing the data; the platform brings the SDK calls. While the app is in
    /// front pushes are not shown; in the background they show if the OS allows notifications.
    /// </summary>
    public abstract class AppBoyPushNotificationServiceBase : IAppboyPushNotificationService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppBoyPushNotificationServiceBase));

        protected readonly IPushNotificationSettings _settings;
        protected readonly PushUserInfo _pushUserInfo;
        private readonly IPushNotificationAnalytics _analytics;
        private Task<bool> _initialization;

        protected AppBoyPushNotificationServiceBase(IPushNotificationSettings settings,
                                                    IEventAggregator eventAggregator,
                                                    PushUserInfo pushUserInfo,
                                                    RootEventAggregator rootEventAggregator,
                                                    IPushNotificationAnalytics analytics,
                                                    IGameSession gameSession)
        {
            _settings = settings;
            _pushUserInfo = pushUserInfo;
            _analytics = analytics;
        }

        /// <summary>
        /// The token the platform registered for pushes, null until it has one.
        /// </summary>
        protected string DeviceToken { get; set; }

        /// <summary>
        /// Whether the user lets the app show notifications. Platforms that can ask the OS override it.
        /// </summary>
        protected virtual bool IsEnabledInOsSettings => true;

        protected bool IsInitialized { get; private set; }

        /// <summary>
        /// Starts the service once; later calls get the first call's result. A service without an
        /// SDK key stays off.
        /// </summary>
        public Task<bool> Initialize()
        {
            return _initialization ?? (_initialization = InitializeOnce());
        }

        private async Task<bool> InitializeOnce()
        {
            if (string.IsNullOrEmpty(_settings.ApiSdkKey))
            {
                Log.Warn("No push SDK key in the settings; push notifications stay off");
                _analytics.TrackInitialized(false);
                return false;
            }

            IsInitialized = await InitializePlatform();
            _analytics.TrackInitialized(IsInitialized);
            return IsInitialized;
        }

        protected abstract Task<bool> InitializePlatform();

        /// <summary>
        /// Names the user to the service when it knows one, then sends what it holds.
        /// </summary>
        protected virtual Task SendDataAsync()
        {
            if (!string.IsNullOrEmpty(_pushUserInfo.Alias))
            {
                SetupPlatformUserAlias();
            }

            SendDataToService();
            return Task.CompletedTask;
        }

        protected abstract void SetupPlatformUserAlias();

        protected abstract void SendDataToService();

        public void OnResumed()
        {
            if (IsInitialized)
            {
                Resumed();
            }
        }

        public void OnPaused()
        {
            if (IsInitialized)
            {
                Paused();
            }
        }

        public void OnAppClosing()
        {
            if (IsInitialized)
            {
                AppClosing();
            }
        }

        protected virtual void Resumed()
        {
        }

        protected virtual void Paused()
        {
            SendDataToService();
        }

        protected virtual void AppClosing()
        {
            SendDataToService();
        }

        public virtual void Dispose()
        {
        }
    }
}
