/*
 * Connects the shared push notification base service to the Appboy SDK on Android: it configures
 * the SDK, registers the Firebase token and user alias, and flushes data. It shares one
 * AndroidAppboyPushNotificationHandler with the SDK's static notification factory and flips that
 * handler's IsEnabled as the app moves between foreground and background. While the app is
 * resumed, the system does not show pushes; the handler raises an event instead, and this class
 * passes the link to the deep link handler. Dispose detaches both subscriptions made in the
 * constructor.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Appboy;
using Com.Appboy.Configuration;
using ZALVETIA.Android.Common.Notifications.Remote;
using ZALVETIA.Common.Notifications.Remote;
using Slots.Android;
using Slots.Common;
using Slots.Common.DeepLinks;
using Slots.Common.Notifications.Remote;
using Core.Utils;
using XLog;

namespace BrivaRix.Android.Common.Notifications.Remote.Appboy
{
    public class AndroidAppboyPushNotificationService : AppBoyPushNotificationServiceBase
    {
        private readonly Activity _activity;
        private readonly AndroidEventAggregator _androidEventAggregator;
        private readonly IDeepLinkHandler _deepLinkHandler;
        private readonly AndroidAppboyPushNotificationHandler _pushNotificationHandler;
        private readonly FirebaseCloudMessaging _cloudMessaging;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidAppboyPushNotificationService));

        /// <summary>
        /// Fetched from the SDK on every access rather than cached, always for the hosting
        /// activity.
        /// </summary>
        private Com.Appboy.Appboy AppboyInstance => Com.Appboy.Appboy.GetInstance(_activity);

        public AndroidAppboyPushNotificationService(Activity activity, 
                                                    IPushNotificationSettings settings, 
                                                    AndroidEventAggregator androidEventAggregator, 
                                                    IEventAggregator eventAggregator,
                                                    PushUserInfo pushUserInfo,
                                                    RootEventAggregator rootEventAggregator,
                                                    IPushNotificationAnalytics analytics,
                                                    IGameSession gameSession,
                                                    IDeepLinkHandler deepLinkHandler,
                                                    FirebaseCloudMessaging cloudMessaging) : 
            base(settings, eventAggregator, pushUserInfo, rootEventAggregator, analytics, gameSession)
        {
            _activity = activity;
            _androidEventAggregator = androidEventAggregator;
            _deepLinkHandler = deepLinkHandler;
            _cloudMessaging = cloudMessaging;
            // Reuses the handler already installed as the SDK's static factory, so a second
            // service instance attaches to the same handler; a new one is created only when none
            // is installed.
            _pushNotificationHandler = (AndroidAppboyPushNotificationHandler)Com.Appboy.Appboy.CustomAppboyNotificationFactory ??
                                       new AndroidAppboyPushNotificationHandler();
            _pushNotificationHandler.NotificationReceivedInForeground += OnNotificationReceivedInForeground;

            _androidEventAggregator.OnCreate.Subscribe(OnApplicationCreate);
        }
        
        protected override async Task<bool> InitializePlatform()
        {
            // Token setup and the data send run only when Configure reported success; the result
            // is returned either way.
            var isSuccess = InitAppboy();

            if (isSuccess)
            {
                await SetupPushTokenAsync();
                await base.SendDataAsync();
            }

            return isSuccess;
        }

        private bool InitAppboy()
        {
            Log.Info("Init Appboy with SDK key");

            // Creates the channel whose id the handler sets on every custom notification; below
            // SDK level O this returns at once.
            CreateNotificationChannel();
            
            // Automatic Firebase registration is switched off here, so the push token reaches the
            // SDK only through SetupPushTokenAsync.
            var appboyConfig  = new AppboyConfig.Builder()
                .SetIsFirebaseCloudMessagingRegistrationEnabled(false)
                .SetApiKey(_settings.ApiSdkKey)
                .Build();

            var result = Com.Appboy.Appboy.Configure(_activity, appboyConfig);
            // Installed after Configure so that the SDK builds notifications through the shared
            // handler.
            Com.Appboy.Appboy.CustomAppboyNotificationFactory = _pushNotificationHandler;
            _activity.Application.RegisterActivityLifecycleCallbacks(new AppboyLifecycleCallbackListener());
            
            // Starts suppressed; Paused and AppClosing later enable it according to the OS
            // setting.
            UpdatePushShowingBehaviour(false);

            return result;
        }

        private void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }
            
            NotificationManager notificationManager = _activity.GetSystemService(Context.NotificationService) as NotificationManager;
            if (notificationManager == null)
            {
                return;
            }

            const string channelId = "com_appboy_default_notification_channel";
            const string channelName = "Lantavex Casino";

            var notificationChannel = notificationManager.GetNotificationChannel(channelId);
            // An existing channel is left untouched, so settings the user changed on it are kept.
            if (notificationChannel != null)
            {
                return;
            }
            
            notificationChannel = new NotificationChannel(
                channelId,
                channelName,
                NotificationImportance.High);
            
            notificationChannel.EnableLights(true);
            notificationChannel.EnableVibration(true);
            notificationManager.CreateNotificationChannel(notificationChannel);
        }

        protected override void SetupPlatformUserAlias()
        {
            AppboyInstance.ChangeUser(_pushUserInfo.Alias);
        }

        protected override void SendDataToService()
        {
            AppboyInstance.RequestImmediateDataFlush();
        }

        private Task SetupPushTokenAsync()
        {
            return TaskUtils.Run(() => // Use TaskUtils.Run because we have to get Firebase token.
            {
                try
                {
                    Log.Info($"{nameof(SetupPushTokenAsync)} in context {_activity.GetHashCode()}");
                    string token = _cloudMessaging.GetToken(_settings.SenderId);

                    // Registers only when the token differs from the stored DeviceToken, so
                    // repeated initialization with an unchanged token makes no new registration
                    // call.
                    if (DeviceToken != token)
                    {
                        AppboyInstance.RegisterAppboyPushMessages(token);
                        DeviceToken = token;
                    }

                    Log.Info($"Appboy push token = {DeviceToken}");
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, so InitializePlatform still goes on to
                    // send data.
                    Log.Error("Failed to register push token", ex);
                }
            });
        }

        private void OnApplicationCreate(Tuple<Activity, Bundle> bundle)
        {
        }

        private void UpdatePushShowingBehaviour(bool enabled)
        {
            _pushNotificationHandler.IsEnabled = enabled;
        }

        protected override void Resumed()
        {
            base.Resumed();
            // Resumed always suppresses system notifications, while Paused and AppClosing restore
            // them only when the OS setting allows; for example, IsEnabledInOsSettings false keeps
            // them suppressed in the background too.
            UpdatePushShowingBehaviour(false);
        }
 
        protected override void AppClosing()
        {
            base.AppClosing();
            UpdatePushShowingBehaviour(IsEnabledInOsSettings);
        }

        protected override void Paused()
        {
            base.Paused();
            UpdatePushShowingBehaviour(IsEnabledInOsSettings);
        }

        private void OnNotificationReceivedInForeground(DeepLinkData deepLinkData)
        {
            _deepLinkHandler.HandleLink(deepLinkData);
        }

        public override void Dispose()
        {
            _androidEventAggregator.OnCreate.Unsubscribe(OnApplicationCreate);
            _pushNotificationHandler.NotificationReceivedInForeground -= OnNotificationReceivedInForeground;

            base.Dispose();
        }
    }
}
