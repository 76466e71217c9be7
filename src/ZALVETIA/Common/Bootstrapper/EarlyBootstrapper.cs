using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using Autofac;
using Monosyne;
using Slots.Common;
using Slots.Common.Config;
using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;
using XLog;
using XLog.Categories;
using XLog.Formatters;
using XLog.Targets;
using ZALVETIA.Common.Analytics;
using ZALVETIA.Common.Analytics.CrashSender;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// What the app needs before the game and its container exist: device info, the settings
    /// store, logging, platform tools (crash reporting) and the deep link handler. It outlives
    /// activities; the main bootstrapper gets its early services through
    /// RegisterEarlyPlatformServices.
    /// </summary>
    public abstract class EarlyBootstrapper
    {
        public const string ApplicationVersionKey = "early_bootstrapper_application_version";

        protected EarlyBootstrapper(ILantavexDeviceInfo deviceInfo, IKeyValueStorage settings, bool isAutomationBuild)
        {
            DeviceInfo = deviceInfo;
            Settings = settings;
            IsAutomationBuild = isAutomationBuild;
            RootEventAggregator = new RootEventAggregator();

            // The version of the last launch is read before this launch's is stored.
            var currentVersion = deviceInfo.ApplicationVersion;
            VersionUpdateStatus = new VersionUpdateStatus(settings.Get<string>(ApplicationVersionKey), currentVersion);
            settings.Put(ApplicationVersionKey, currentVersion);
        }

        public ILantavexDeviceInfo DeviceInfo { get; }

        public IKeyValueStorage Settings { get; }

        public bool IsAutomationBuild { get; }

        public RootEventAggregator RootEventAggregator { get; }

        public VersionUpdateStatus VersionUpdateStatus { get; }

        public IDeepLinkHandler DeepLinkHandler { get; private set; }

        /// <summary>
        /// The game's settings (server addresses among them), a JSON file in the game folder, read
        /// when first asked for.
        /// </summary>
        public const string DynamicConfigFileName = "dynamic_config.json";

        private DynamicConfig _dynamicConfig;

        public DynamicConfig DynamicConfig =>
            _dynamicConfig ?? (_dynamicConfig = new DynamicConfig(File.ReadAllText(Path.Combine(GetGameDir(), DynamicConfigFileName))));

        /// <summary>
        /// Builds the HTTP clients used before the container exists (crash sending).
        /// </summary>
        public abstract Func<HttpClient> EarlyHttpClientFactory { get; }

        /// <summary>
        /// Ends the process at once.
        /// </summary>
        public abstract Action KillApp { get; }

        public abstract string GetGameDir();

        public abstract string GetKeyValueStoragePath();

        public abstract string GetRemoteResourcesDir();

        public abstract string GetLogDir();

        /// <summary>
        /// Platform tools first, so logging and crash reporting find their folders; then the
        /// log targets. Crash reports go to the log address of the settings.
        /// </summary>
        public void Initialize(IDeepLinkHandler deepLinkHandler)
        {
            DeepLinkHandler = deepLinkHandler;
            AppCenterCrashSender.LogsUrl = DynamicConfig.GetValueSafe<string>(AppCenterCrashSender.LogsUrlKey);
            PlatformToolsInitialize();
            LoggingInitialize();
        }

        protected virtual void PlatformToolsInitialize()
        {
        }

        protected virtual IEnumerable<Target> GetPlatformLogTargets(IFormatter formatter, string pathLog, ICategoryFormatter categoryFormatter)
        {
            return new Target[] { new ConsoleTarget(formatter) };
        }

        protected string GetCrashesDir()
        {
            return Path.Combine(GetGameDir(), "Crashes");
        }

        /// <summary>
        /// What ends the app's screen before the process dies after a crash. Platforms without
        /// an activity of their own end the app.
        /// </summary>
        protected virtual Action GetActivityFinishActionAccordingToSdkVersion()
        {
            return KillApp;
        }

        /// <summary>
        /// The early objects go into the main container, so the game shares them.
        /// </summary>
        public virtual void RegisterEarlyPlatformServices(ContainerBuilder builder, Game game, IDynamicConfig dynamicConfig)
        {
            builder.RegisterInstance(this).As<EarlyBootstrapper>().ExternallyOwned();
            builder.RegisterInstance(DeviceInfo).As<ILantavexDeviceInfo>().ExternallyOwned();
            builder.RegisterInstance(Settings).As<IKeyValueStorage>().ExternallyOwned();
            builder.RegisterInstance(RootEventAggregator).ExternallyOwned();
            builder.RegisterInstance(VersionUpdateStatus);
            builder.RegisterInstance(dynamicConfig).As<IDynamicConfig>().ExternallyOwned();
            builder.RegisterInstance(EarlyHttpClientFactory);

            if (DeepLinkHandler != null)
            {
                builder.RegisterInstance(DeepLinkHandler).As<IDeepLinkHandler>().ExternallyOwned();
            }
        }

        private void LoggingInitialize()
        {
            var logDir = GetLogDir();
            Directory.CreateDirectory(logDir);

            var categoryRegistrar = new CategoryRegistrar();
            var categoryFormatter = new LogCategoryFormatter(categoryRegistrar);
            var formatter = new LineFormatter(categoryFormatter);
            var config = new LogConfig(formatter, categoryRegistrar);

            foreach (var target in GetPlatformLogTargets(formatter, logDir, categoryFormatter))
            {
                config.AddTarget(LogLevel.Trace, LogLevel.Fatal, target);
            }

            LogManager.Init(config);
        }
    }
}
