using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autofac;
using ClientLibraries.Common.PersistentStorage;
using Core.Cache;
using Core.Http;
using Monosyne;
using Slots.Common;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Authentication.Flow;
using Slots.Common.Config;
using Slots.Common.Controllers;
using Slots.Common.Slot.DynamicAssets;
using Slots.Common.DeviceInfo;
using Slots.Common.Utils.Http;
using TelmeRia.Shared;
using TelmeRia.Slot.BootstrapperModules;
using Telrania.Serialization;
using XLog;
using ZALVETIA.Common.BootstrapperModules;
using ZALVETIA.Common.Stages;
using ZALVETIA.Common.Utils;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// Builds the app's container once the game starts: the early bootstrapper's services, the
    /// shared services and modules, then the platform's. Autofac keeps the last registration of a
    /// service, so platform registrations override the shared ones.
    /// </summary>
    public abstract class BootstrapperBase : IDisposable
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(BootstrapperBase));

        private readonly EarlyBootstrapper _earlyBootstrapper;

        protected BootstrapperBase(EarlyBootstrapper earlyBootstrapper)
        {
            _earlyBootstrapper = earlyBootstrapper;
        }

        public IContainer Container { get; private set; }

        public DynamicConfig DynamicConfig => _earlyBootstrapper.DynamicConfig;

        public ILantavexDeviceInfo DeviceInfo => _earlyBootstrapper.DeviceInfo;

        public EarlyBootstrapper EarlyBootstrapper => _earlyBootstrapper;

        /// <summary>
        /// Set by the platform while it registers its services, for use outside the container.
        /// </summary>
        public IUserAgentProvider UserAgentProvider { get; protected set; }

        protected abstract PlatformType GetPlatformType();

        /// <summary>
        /// Called by the game when it starts. Builds the container, creates the global services
        /// and tracks the install.
        /// </summary>
        public void Run(BrivaRixGame game)
        {
            var builder = new ContainerBuilder();

            _earlyBootstrapper.RegisterEarlyPlatformServices(builder, game, DynamicConfig);
            RegisterCommonServices(builder, game);
            RegisterPlatformServices(builder, game);
            RegisterPlatformModules(builder, game);

            Container = builder.Build();

            CreateGlobalServices(Container, game);
            TrackInstall();
        }

        private void RegisterCommonServices(ContainerBuilder builder, BrivaRixGame game)
        {
            builder.RegisterInstance(game).As<Game>().As<SlotsGame>().As<IFramePulse>().As<BrivaRixGame>().AsSelf().ExternallyOwned();
            builder.RegisterInstance(this).As<BootstrapperBase>().ExternallyOwned();
            builder.RegisterInstance(game.ApplicationExit).As<IApplicationExit>().ExternallyOwned();
            builder.RegisterInstance(DynamicConfig).AsSelf().ExternallyOwned();
            var platformType = GetPlatformType();
            builder.Register(c => platformType);
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().As<IEventPublisher>().SingleInstance();
            builder.RegisterType<FramePulseDispatcher>().As<IDispatcher>().SingleInstance();
            builder.RegisterType<JsonDtoFormatter>().As<IDtoFormatter>().SingleInstance();
            // The client libraries keep their files in the key-value storage folder.
            builder.Register<IPersistentStorage>(c => new NetFrameworkPersistentStorage(_earlyBootstrapper.GetKeyValueStoragePath(), c.Resolve<IDtoFormatter>()))
                .SingleInstance();
            // Platforms put their own network handler and delegating handlers over this one.
            builder.RegisterType<HttpClientHandlerFactory>().As<IHttpMessageHandlerFactory>();
            builder.RegisterType<HttpClientFactory>().SingleInstance();
            builder.Register(c => new CacheManager(Path.Combine(_earlyBootstrapper.GetGameDir(), "Cache"))).SingleInstance();
            builder.RegisterType<UserSettings>().SingleInstance();
            builder.RegisterType<GlobalClientSettings>().SingleInstance();
            builder.RegisterType<LoadingFunnelIdProvider>().SingleInstance();
            builder.RegisterType<EventStream>().As<IEventStream>().SingleInstance();
            builder.RegisterType<FeaturesErrorsEventStream>().As<IFeaturesErrorsEventStream>().SingleInstance();
            builder.RegisterType<LoginTrackingBaseParams>().SingleInstance();
            builder.RegisterType<GameSession>().As<IGameSession>().SingleInstance();
            builder.RegisterModule(new StagesModule());
            builder.RegisterModule(new TopPanelModule());
            builder.Register(c => game.ScreenManager).ExternallyOwned();
            builder.RegisterType<SlotDynamicAssetsProvider>().As<ISlotDynamicAssetsPreloadingStatusProvider>().As<ISlotSupportedDynamicAssetTypesProvider>().SingleInstance();
            builder.RegisterType<SlotUiControlFactory>().AsSelf().As<SlotUiControlFactory.IRegularUiControlFactory>().SingleInstance();
            // Per scope, so that a machine's controllers come from the machine's scope.
            builder.RegisterType<ControllerFactory>().As<IControllerFactory>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Single services of the platform. Subclasses call the base first.
        /// </summary>
        protected virtual void RegisterPlatformServices(ContainerBuilder builder, Game game)
        {
        }

        /// <summary>
        /// The modules: the slot games' shared services and builders here, the platform's in
        /// overrides.
        /// </summary>
        protected virtual void RegisterPlatformModules(ContainerBuilder builder, BrivaRixGame game)
        {
            builder.RegisterModule(new SlotsBaseModule());
            // SlotBuildersModule once every builder it lists compiles; until then each machine builder in the build,
            // as it registers them: as itself, ExternallyOwned.
            foreach (var type in typeof(SlotsBaseModule).Assembly.GetTypes().Where(t => Regex.IsMatch(t.Name, "^Slot[0-9]+Builder$")))
                builder.RegisterType(type).ExternallyOwned();
        }

        /// <summary>
        /// Services that have to exist from the start rather than on first use.
        /// </summary>
        protected virtual void CreateGlobalServices(IContainer container, BrivaRixGame game)
        {
            UserInterface.Static.SoundManager = container.Resolve<SoundManager>();
        }

        protected virtual void TrackInstall()
        {
        }

        /// <summary>
        /// The ad-exchange service starts as soon as it is built.
        /// </summary>
        protected T SubscribeToEvents<T>(T service) where T : Slots.Common.AdExchange.PerionServiceBase
        {
            service.Initialize();
            return service;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Container?.Dispose();
                Container = null;
            }
        }
    }
}
