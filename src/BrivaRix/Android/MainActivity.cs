/*
 * Hosts the game in the Android activity and links the activity lifecycle to the rest of the app.
 * OnCreate builds the early bootstrapper, the deep-link handler and the main bootstrapper, and
 * gives the launch intent to the handler. CreateGame builds AndroidSlotsGame. Its Initialized
 * event starts the automation test plugin, registers the connectivity receiver and releases the
 * buffered deep link. Lifecycle callbacks also drive Chartboost, the MainActivity slot on
 * MainApplication, and C# events such as Created, Resumed and Destroyed that back
 * IActivityLifecycle. Subclasses supply both bootstrappers and may supply Chartboost ids.
 */
namespace BrivaRix.Android
{
    using System;

    using global::Android.App;
    using global::Android.Content;
    using ZALVETIA.Android.Common;
    using global::Android.Content.PM;
    using global::Android.OS;
    using Autofac;
    using Common;
    using Slots.Common.DeveloperTools.Dev;
    using Slots.Common.Utils;
    using ZALVETIA.Common.DeepLinks;
    using XLog;
    using Monosyne;
    using Monosyne.Platform;
    using Monosyne.Platform.Android;
    using ZALVETIA.Common.Utils;
    using Slots.Android;
    using AutomationTests;
    using InAppPurchases.Android.Common;
    using AndroidFacebook = Facebook.XA.AndroidFacebook;
    using IActivity = InAppPurchases.Android.Common.IActivity;
    using ZALVETIA.Android.Common.Notifications.Remote;
    using Common.Notifications.Remote;
    using BrivaRix.Android.Common.Notifications;
    using BrivaRix.Android.Analytics;
    using global::Android.Runtime;
    using global::Android.Graphics.Drawables;
    using Slots.Common.Authentication;
    using Slots.Android.Common.Badges;
    using Com.Appboy;

    public abstract class MainActivity : AndroidActivity, IActivity, Facebook.XA.IActivityLifecycle
    {
        /// <summary>
        /// Static, and assigned again in each new instance's first OnCreate. It is null before
        /// that, hence the null-conditional log calls.
        /// </summary>
        private static XLog.Logger Log;
        private const string AutomationPortExtra = "automation_port";
        /// <summary>
        /// Started once the game is initialized and stopped in OnDestroy.
        /// </summary>
        private readonly TestPluginServerWrapper _testPlugin = new TestPluginServerWrapper();
        private AndroidBootstrapper _bootstrapper;
        private BroadcastReceivers.NetworkConnectionTypeBroadcastReceiver _connectionTypeBroadcastReceiver;
        /// <summary>
        /// Static but replaced in each new instance's first OnCreate, so the latest instance's
        /// service is the one all callbacks use.
        /// </summary>
        private static ChartboostService _chartboostService;

        /// <summary>
        /// Static so it survives activity re-creation; KillApplication invokes its KillApp action.
        /// </summary>
        protected static ZALVETIA.Common.Bootstrapper.EarlyBootstrapper _earlyBootstrapper;

        private MainApplication _mainApplication;
        /// <summary>
        /// Per instance; it limits the logger and Chartboost setup in OnCreate to the first call on
        /// this object.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// The first activity created in this process; later instances compare themselves with it
        /// to set IsInstanceStateCorrect.
        /// </summary>
        private static MainActivity InitialInstanceOfActivity;

        private AndroidDeepLinkHandler _deepLinkHandler;

        protected abstract AndroidBootstrapper CreateBootstrapper();

        protected abstract ZALVETIA.Common.Bootstrapper.EarlyBootstrapper CreateEarlyBootstrapper();

        /// <summary>
        /// These events are raised after the matching base call, except Destroyed, which is raised
        /// before base.OnDestroy.
        /// </summary>
        public event Action<Bundle> Created;

        public event Action Stopped;

        public event Action Resumed;

        public event Action Paused;

        public event Action Destroyed;

        public event Action<int, Result, Intent> Resulted;

        public event Action<Bundle> StateSaved;

        public Activity Activity
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Static and recomputed on every OnCreate, so it reflects the most recently created
        /// instance.
        /// </summary>
        public static bool IsInstanceStateCorrect { get; private set; }

        protected AndroidBootstrapper Bootstrapper
        {
            get
            {
                return _bootstrapper;
            }
        }

        public AndroidEventAggregator EventAggregator { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            // Only the first instance in the process is recorded, so every later instance sets
            // IsInstanceStateCorrect to false.
            if (InitialInstanceOfActivity == null)
            {
                InitialInstanceOfActivity = this;
            }

            IsInstanceStateCorrect = InitialInstanceOfActivity == this;
            if (!_isInitialized)
            {
                Log = LogManager.Default.GetLogger(typeof(MainActivity).Name);
                _chartboostService = new ChartboostService();
                _isInitialized = true;
                WriteLogInfo("OnCreate initialize early bootstrapper");

                if (!IsInstanceStateCorrect)
                {
                    WriteLogInfo("In one process trying to start few activities");
                }
            }
            
            // The ids come from virtual properties that are null unless a subclass overrides them.
            _chartboostService.OnCreate(this, ChartboostAppId, ChartboostAppSignature);
            // Timing restarts before base.OnCreate, so it covers the base start-up and
            // bootstrapper creation.
            PerformanceMeasure.Restart();
            base.OnCreate(bundle);
            // Bootstrappers are built before Created is raised, so the deep-link handler already
            // holds the launch intent when handlers run.
            CreateBootstrappers();
            EventAggregator = new AndroidEventAggregator();
            // Lets code without an activity reference, such as IxroLixWidget.OpenPopup, find
            // this activity. It is cleared on pause and destroy and set again on resume.
            SetupActivityToApplication(true);
            EventAggregator.OnCreate.Raise(new Tuple<Activity, Bundle>(this, bundle));
            Created?.Invoke(bundle);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Resulted?.Invoke(requestCode, resultCode, data);
        }

        public override void OnSaveInstanceState(Bundle outState, PersistableBundle outPersistentState)
        {
            base.OnSaveInstanceState(outState, outPersistentState);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            StateSaved?.Invoke(outState);
        }

        protected virtual string ChartboostAppId => null;

        protected virtual string ChartboostAppSignature => null;

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // An intent delivered to the running activity takes the same deep-link path and is
            // buffered if the game is still initializing.
            _deepLinkHandler.HandleIntent(intent);
            EventAggregator.OnNewIntent.Raise(intent);
        }

        private void KillApplication()
        {
            WriteLogInfo("Kill application");
            // CreateGame passes this method to AndroidSlotsGame as its kill callback.
            _earlyBootstrapper.KillApp.Invoke();
        }

        protected override void OnStop()
        {
            base.OnStop();
            _chartboostService.OnStop(this);
            Stopped?.Invoke();
        }

        protected override void OnStart()
        {
            base.OnStart();
            _chartboostService.OnStart(this);
            try
            {
                // Cancels this app's notifications whenever the activity starts. Any failure,
                // including a null manager, is only logged.
                var notificationManager = GetSystemService(NotificationService) as NotificationManager;
                notificationManager.CancelAll();
            }
            catch (Exception e)
            {
                Log?.Error("Error while notificationManager.CancelAll", e);
            }
        }

        protected override void OnDestroy()
        {
            // Logs are flushed first, so entries written before teardown are not lost.
            if (LogManager.Default != null)
            {
                LogManager.Default.Flush();
            }
            SetupActivityToApplication(false);
            _chartboostService.OnDestroy(this);
            // Null when the game never finished initializing, since the receiver is registered
            // only in AfterGameInitialized.
            if (_connectionTypeBroadcastReceiver != null)
            {
                this.UnregisterReceiver(_connectionTypeBroadcastReceiver);
            }

            PerformanceMeasure.Stop();
            PerformanceMeasure.Reset();
            _testPlugin.Stop();
            // Raised before the base, which terminates the game and with it the process.
            Destroyed?.Invoke();

            base.OnDestroy();
        }

        protected override void OnResume()
        {
            // The slot is filled again before base.OnResume, so code run during resume can reach
            // this activity through MainApplication.
            SetupActivityToApplication(true);
            BadgeService.GetInstance(ApplicationContext).ResetBadgeCount();
            base.OnResume();
            Resumed?.Invoke();
        }

        protected override void OnPause()
        {
            // Flushes logs and empties the MainActivity slot, so code that looks the activity up
            // finds none while it is paused.
            if (LogManager.Default != null)
            {
                LogManager.Default.Flush();
            }
            SetupActivityToApplication(false);
            base.OnPause();
            Paused?.Invoke();
        }

        /// <summary>
        /// The back key goes to Chartboost's ad first, else to the game's views on the game thread.
        /// </summary>
        public override void OnBackPressed()
        {
            // A true result means Chartboost consumed the key.
            if (_chartboostService.OnBackPressed())
            {
                return;
            }

            // The base handler is not called, so the back key never finishes the activity. A null
            // Container short-circuits the whole chain, so a back press before the container
            // exists is dropped.
            Platform.GameThreadEnvironment.SynchronizationContext.Post(
                _ => _bootstrapper.Container?.Resolve<Slots.Common.Navigation.INavigationStackService>().NavigateBack(), null);
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
        }

        public override AndroidPlatformOptions CreatePlatformOptions()
        {
            // Asks the platform for an OpenGL ES 2 context.
            return new AndroidPlatformOptions
            {
                OpenGlEsVersion = 2
            };
        }

        public override Game CreateGame(IPlatform platform)
        {
            Guard.Initialize(platform.MainThreadEnvironment.ManagedThreadId,
                            platform.GameThreadEnvironment.ManagedThreadId);

            platform.GameView.Fullscreen = true;

            ApplicationExitDecorator appExit =
                new ApplicationExitDecorator(new AndroidApplicationExit(this), platform.MainThreadEnvironment);

            AndroidSlotsGame game = new AndroidSlotsGame(this.Platform, this.Bootstrapper, appExit, this.KillApplication);
            // The lambda captures game, so OnGameInitialized receives this same instance.
            game.Initialized += (() =>
            {
                this.OnGameInitialized(game);
            });

            return game;
        }

        private void CreateBootstrappers()
        {
            // _earlyBootstrapper is static but _bootstrapper is per instance, so each new activity
            // instance rebuilds both, together with a new deep-link handler.
            if (_earlyBootstrapper == null || _bootstrapper == null)
            {
                _earlyBootstrapper = this.CreateEarlyBootstrapper();
                // The handler is built before Initialize so the early bootstrapper receives it.
                // The launch intent is passed right after; as the game is not initialized yet, it
                // is only buffered.
                _deepLinkHandler = new AndroidDeepLinkHandler(_earlyBootstrapper.Settings);
                _earlyBootstrapper.Initialize(_deepLinkHandler);
                _deepLinkHandler.HandleIntent(Intent);
                _bootstrapper = CreateBootstrapper();
            }
        }

        /// <summary>
        /// Overrides that skip the base call lose the connectivity receiver and the deep-link
        /// replay.
        /// </summary>
        protected virtual void AfterGameInitialized(Monosyne.Game game)
        {
            // This is the container's aggregator, distinct from the AndroidEventAggregator
            // property.
            var eventAggregator = _bootstrapper.Container.Resolve<Slots.Common.IEventAggregator>();

            _connectionTypeBroadcastReceiver = new BroadcastReceivers.NetworkConnectionTypeBroadcastReceiver(eventAggregator);
            // Registered here rather than in OnCreate because the aggregator comes from the
            // container.
            RegisterReceiver(_connectionTypeBroadcastReceiver, new IntentFilter(global::Android.Net.ConnectivityManager.ConnectivityAction));
            // Runs last and replays the intent buffered during start-up.
            _deepLinkHandler.OnGameInitialized();
        }

        private void OnGameInitialized(Monosyne.Game game)
        {
            // Automation builds only: the test harness hands the port in the launch intent.
            _testPlugin.Initialize(_bootstrapper.Container, HostingPlatform.Android, Intent.GetIntExtra(AutomationPortExtra, 0));
            _testPlugin.Start();
            AfterGameInitialized(game);
        }

        /// <summary>
        /// MainApplication is looked up once and cached; if the application is of another type, the
        /// slot is never touched.
        /// </summary>
        private void SetupActivityToApplication(bool setup)
        {
            if (_mainApplication == null)
            {
                _mainApplication = ApplicationContext as MainApplication;
            }

            if (_mainApplication != null)
            {
                _mainApplication.MainActivity = setup ? this : null;
            }
        }

        private void WriteLogInfo(string content)
        {
            Log?.Info(content);
        }

        /// <summary>
        /// Adapts an Action to Android's dialog cancel callback.
        /// </summary>
        private sealed class OnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
        {
            private readonly Action _action;

            public OnCancelListener(Action action)
            {
                _action = action;
            }

            public void OnCancel(IDialogInterface dialog)
            {
                _action();
            }
        }
    }
}
