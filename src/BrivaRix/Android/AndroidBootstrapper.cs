/*
 * Registers the Android services, modules and lifecycle hooks for the game in the Autofac
 * container. RegisterPlatformServices and RegisterPlatformModules add their entries on top of what
 * the base class registers, and the subclass-supplied RegisterVendorServices runs between them.
 * Once the container is built, CreateGlobalServices resolves a few singletons eagerly and ties the
 * push service to login and to the activity's Resumed, Paused and Destroyed events. TrackInstall
 * and Dispose log the container exceptions shown in their catch blocks instead of rethrowing them.
 */
using Android.Content;
using Autofac;
using BrivaRix.Android.Common;
using BrivaRix.Android.CompositionModules;
using ZALVETIA.Common.BootstrapperModules;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Factory;
using ZALVETIA.Common.Managers;
using ZALVETIA.Common.Managers.TotalRewardSocial;
using ZALVETIA.Common.Stages;
using ZALVETIA.Common.Utils;
using Monosyne;
using Monosyne.Platform.Android;
using Monosyne.Storage;
using Slots.Android;
using Slots.Android.Common;
using Slots.Android.Common.Share;
using Slots.Common;
using Slots.Common.AdExchange;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Authentication.Flow;
using Slots.Common.Common;
using Slots.Common.DeviceInfo;
using Slots.Common.Content;
using Slots.Common.Utils.Http;
using WebSockets;
using BrivaRix.Common.BootstrapperModules;
using XLog;
using Slots.Android.Utils;
using Slots.Common.AppsFlyer;
using Slots.Common.Share;
using Slots.Common.Notifications.Analytics;
using Slots.Common.Notifications.Remote.Appboy;
using UserService.Authorization;
using ZALVETIA.Common.Model.Events;

namespace BrivaRix.Android
{
	public abstract class AndroidBootstrapper : BootstrapperBase
	{
		protected readonly MainActivity _activity;
		protected readonly Context _applicationContext;
		protected Monosyne.Platform.Android.AndroidActivity Activity => _activity;

		protected abstract void RegisterVendorServices(ContainerBuilder builder, Game game);

		protected AndroidBootstrapper(MainActivity activity, EarlyBootstrapper earlyBootstrapper)
			: base(earlyBootstrapper)
		{
			_applicationContext = activity.ApplicationContext;
			_activity = activity;
			// Sets the static SoundManager flag when the bootstrapper is built, so click sounds
			// are on for every Android build before any service is created.
			SoundManager.DisableClickSound = false;
		}

		protected override PlatformType GetPlatformType()
		{
			return PlatformType.Android;
		}

		/// <summary>
		/// This is passed to the IxroLixWidget registration below; subclasses override it to give a
		/// different value than "Google".
		/// </summary>
		protected virtual string TelraniaRewardPlatformId => "Google";

		protected override void RegisterPlatformServices(ContainerBuilder builder, Game game)
		{
			base.RegisterPlatformServices(builder, game);

			// Kept in the UserAgentProvider property and also registered as the instance, so later
			// readers of the property and container consumers share one object.
			UserAgentProvider = new AndroidUserAgentProvider(_applicationContext, game.Platform);

			builder.RegisterInstance(UserAgentProvider).As<IUserAgentProvider>().SingleInstance();

			builder.Register<IBrowser>(c => new AndroidBrowser(_activity)).SingleInstance();

			builder.Register(c => new IxroLixWidget(TelraniaRewardPlatformId)).As<IIxroLixWidget>().SingleInstance();

			// Because this is SingleInstance, the lambda runs once, on first resolve, and pulls
			// its storage, settings and config from the container at that moment.
			builder.Register<PerionServiceBase>(c => SubscribeToEvents(new AndroidPerionService(_activity, c.Resolve<IKeyValueStorage>(), DeviceInfo, c.Resolve<UserSettings>(), c.Resolve<Slots.Common.Config.DynamicConfig>(), c.Resolve<GlobalClientSettings>()))).SingleInstance();

			builder.Register<IPathResolver>(c => new AndroidFontPathResolver()).SingleInstance();

			builder.Register<IIdService>(c => new AndroidIdService(DeviceInfo, c.Resolve<UserSettings>(), _activity)).SingleInstance();

			builder.RegisterType<PushCoolDown>().SingleInstance();
			// PushController receives the PushCoolDown singleton registered just above, so it
			// shares that one cooldown with any other consumer.
			builder.Register(c => new PushController(c.Resolve<UserSettings>(), c.Resolve<IStageManager>(), c.Resolve<ScreenFactory>(), c.Resolve<IEventAggregator>(), c.Resolve<PushCoolDown>())).SingleInstance();

			// Runs after the common registrations; Autofac uses the last registration of a service
			// as the default, so vendor entries for the same service replace these.
			RegisterVendorServices(builder, game);

			// ExternallyOwned keeps Autofac from disposing the application Context when the
			// container is disposed.
			builder.RegisterInstance(_applicationContext).ExternallyOwned().SingleInstance();

			// A single proxy provider instance is exposed both as its interface and as its
			// concrete type.
			builder
				.RegisterInstance(new HttpProxyProvider(_applicationContext))
				.As<IHttpProxyProvider>()
				.As<HttpProxyProvider>()
				.SingleInstance();

			builder.RegisterModule(new WebSocketsModule());

			// The event aggregator belongs to the activity, so the container must not dispose it.
			builder.RegisterInstance(_activity.EventAggregator).ExternallyOwned();
			builder.RegisterType<AndroidParamsMapper>().As<ParamsMapperBase>().SingleInstance();
			builder.RegisterType<FacebookParamsFiller>().As<Slots.Android.Utils.IParamsFiller>();

			builder.RegisterType<AndroidLoginTracking>().As<IPlatformLoginTracking>().SingleInstance();
			// AsSelf together with the interface means both lookups return the same singleton.
			builder.RegisterType<AndroidErrorEventStream>().AsSelf().As<ILocalNotificationErrorEventStream>().SingleInstance();
			builder.RegisterType<AndroidUserServiceModule>().As<IUserServiceModule>().ExternallyOwned();

			builder.Register(c => new AndroidShareCommunicator(_activity)).As<IShareCommunicator>().SingleInstance();
		}

		protected override void CreateGlobalServices(IContainer container, BrivaRixGame game)
		{
			base.CreateGlobalServices(container, game);

			// Resolving here forces the singleton to be built at startup; the returned object is
			// discarded.
			container.Resolve<ParamsMapperBase>();

			// Perion is initialized as it is built (SubscribeToEvents).
			container.Resolve<PerionServiceBase>();
			Log.Info($"Perion initialized; enabled: {container.Resolve<GlobalClientSettings>().IsPerionEnabled}");

			// The push service starts once the user is logged in and follows the activity from then on.
			var pushNotificationService = container.Resolve<IAppboyPushNotificationService>();
			// On every StageChangedEvent while the user is logged in, the listener calls
			// Initialize on the push service.
			container.Resolve<IEventAggregator>().AddListener(
				new PushNotificationsOnLogin(pushNotificationService, container.Resolve<IAuthorizationContextProvider>()), true);
			// Each lifecycle event after this point is forwarded to the push service.
			_activity.Resumed += pushNotificationService.OnResumed;
			_activity.Paused += pushNotificationService.OnPaused;
			_activity.Destroyed += pushNotificationService.OnAppClosing;
		}

		protected override void RegisterPlatformModules(ContainerBuilder builder, BrivaRixGame game)
		{
			base.RegisterPlatformModules(builder, game);

			// The module receives the main-thread task scheduler.
			builder.RegisterModule(new AndroidOneConnectModule(game.Platform.MainThreadEnvironment.TaskScheduler));
			// A virtual hook, so a subclass can register a different notifications module.
			RegisterNotificationsModule(builder);
			var androidUserServiceModule = new AndroidUserServiceModule(_activity);
			// The API base URL comes from the dynamic config key servers:api_server and must be
			// set before the module is registered.
			androidUserServiceModule.SetBaseUrl(DynamicConfig.GetValue<string>("servers:api_server"));
			builder.RegisterModule(androidUserServiceModule);
		}

		protected virtual void RegisterNotificationsModule(ContainerBuilder builder)
		{
			builder.RegisterModule(new Common.CompositionModules.AndroidNotificationsModule(_activity));
		}

		/// <summary>
		/// Because the method is async void, callers cannot await it. Only an
		/// ObjectDisposedException, raised when the container is disposed before or during the
		/// await, is caught and logged here.
		/// </summary>
		protected override async void TrackInstall()
		{
			try
			{
				var appsFlyerService = Container.Resolve<IAppsFlyerService>();
				await appsFlyerService.Initialize();
			}
			catch (System.ObjectDisposedException ex)
			{
				Log.Error("Container disposed", ex);
			}
		}

		/// <summary>
		/// Initializes the push service at the first change of stage with the user logged in.
		/// </summary>
		private sealed class PushNotificationsOnLogin : IListener<StageChangedEvent>
		{
			private readonly IAppboyPushNotificationService _pushNotificationService;
			private readonly IAuthorizationContextProvider _authorizationContextProvider;

			public PushNotificationsOnLogin(IAppboyPushNotificationService pushNotificationService, IAuthorizationContextProvider authorizationContextProvider)
			{
				_pushNotificationService = pushNotificationService;
				_authorizationContextProvider = authorizationContextProvider;
			}

			/// <summary>
			/// The message content is ignored; only the login state at the moment of the stage
			/// change matters.
			/// </summary>
			public void Handle(StageChangedEvent message)
			{
				if (_authorizationContextProvider.IsLoggedIn())
				{
					_pushNotificationService.Initialize();
				}
			}
		}

		/// <summary>
		/// An InvalidOperationException thrown while the base disposes the container is logged and
		/// swallowed, so Dispose does not throw it to the caller.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			catch (System.InvalidOperationException ex)
			{
				Log.Error("Probably Error while Dispose Autofac", ex);
			}
		}
	}
}
