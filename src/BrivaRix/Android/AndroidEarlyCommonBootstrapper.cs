/*
 * Sets up the Android side of the early startup stage, before the main container exists. It fixes
 * the storage, log and content folders, builds log targets and a proxy-aware HttpClient factory,
 * and supplies an action that ends the process. RegisterEarlyPlatformServices adds a chain of
 * singletons in which each one resolves the one before it: thread environment, then network
 * monitor, then proxy monitor, then proxy configurator. It also exposes the activity, adds the
 * Facebook module and registers the HTTP handler factories.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Diagnostics;
using Android.Content;
using Autofac;
using ZALVETIA.Android.Common;
using BrivaRix.Android.Common;
using BrivaRix.Android.CompositionModules;
using Core.Crashes;
using Core.Http;
using Core.Network;
using Core.Storage;
using Core.Threading;
using Monosyne.Threading;
using ZALVETIA.Common.Analytics;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Utils;
using Monosyne;
using Monosyne.Platform.Android;
using Slots.Android;
using Slots.Common;
using Slots.Common.Config;
using Slots.Common.Content;
using Slots.Common.DeviceInfo;
using Slots.Common.Utils;
using XLog;
using XLog.Android.Targets;
using XLog.Categories;
using XLog.Formatters;
using XLog.NET.Targets;
using XLog.Targets;

namespace BrivaRix.Android
{
	public abstract class AndroidEarlyCommonBootstrapper : EarlyBootstrapper
	{
		readonly AndroidActivity _activity;

		protected AndroidEarlyCommonBootstrapper(ILantavexDeviceInfo deviceInfo, AndroidActivity activity)
			: base(deviceInfo, SettingsStorage.GetStorage(activity.ApplicationContext), false)
		{
			_activity = activity;
		}

		protected override void PlatformToolsInitialize()
		{
			var androidPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			// The Personal folder is used both as the file utilities' root and as the external
			// content folder.
			FileUtils.PersonalFolder = ConstantsAndOverrides.ExternalContentFolder = androidPath;

			XFileStorage.Initialize(new XStorage());
		}

		/// <summary>
		/// Each call creates a new HttpClient that goes through the system web proxy.
		/// </summary>
		public override Func<HttpClient> EarlyHttpClientFactory => () => new HttpClient(
			new HttpClientHandler
			{
				UseProxy = true,
				Proxy = WebRequest.GetSystemWebProxy(),
			});

		public override Action KillApp
		{
			get
			{
				return () =>
				{
					if (LogManager.Default != null)
					{
						// Logs are flushed first so buffered lines are written out before the
						// process is killed.
						LogManager.Default.Flush();
					}

					Process.GetCurrentProcess().Kill();
					System.Environment.Exit(10);
				};
			}
		}

		public override string GetGameDir()
		{
			// Game files and remote resources share the Personal folder, while key-value storage
			// uses ApplicationData instead.
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		}

		public override string GetKeyValueStoragePath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
		}

		public override string GetRemoteResourcesDir()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		}

		public override string GetLogDir()
		{
			var directory = GetGameDir();
			// For example, a game dir of /data/files gives /data/files/Logs.
			return System.IO.Path.Combine(directory, "Logs");
		}

		protected override IEnumerable<Target> GetPlatformLogTargets(IFormatter formatter, string pathLog, ICategoryFormatter categoryFormatter)
		{
			// Each log line goes both to Log.log under pathLog and to logcat under the tag
			// BrivaRix.
			var target = new SyncFileTarget(formatter, System.IO.Path.Combine(pathLog, "Log.log"));
			return new Target[]
			{
				target,
				new LogcatTarget(formatter, "BrivaRix")
			};
		}

		public override void RegisterEarlyPlatformServices(ContainerBuilder builder, Game game, IDynamicConfig dynamicConfig)
		{
			base.RegisterEarlyPlatformServices(builder, game, dynamicConfig);

			// The game-thread environment is wrapped once, and the monitors below resolve this
			// wrapped singleton.
			builder.Register<IThreadEnvironment>(c => new ThreadEnvironmentDecorator(game.Platform.GameThreadEnvironment)).SingleInstance();
			builder.Register<INetworkStatusMonitor>(c => new NetworkStatusMonitor(_activity.ApplicationContext, c.Resolve<IThreadEnvironment>())).SingleInstance();
			builder.Register<IProxyStatusMonitor>(c => new ProxyStatusMonitor(_activity.ApplicationContext, c.Resolve<IThreadEnvironment>(),
				c.Resolve<INetworkStatusMonitor>())).SingleInstance();
			builder.Register<IProxyConfigurator>(c => new ProxyConfigurator(c.Resolve<IProxyStatusMonitor>())).SingleInstance();
			// The cast throws an InvalidCastException if the activity is not a MainActivity. The
			// activity is registered as the Android Activity and as the lifecycle interface, and
			// Autofac never disposes it.
			builder.Register(c => (BrivaRix.Android.MainActivity)_activity).
				As<global::Android.App.Activity>().
				As<Facebook.XA.IActivityLifecycle>().
				ExternallyOwned();

			builder.RegisterModule(new AndroidFacebookModule(System.Threading.Tasks.Task.Factory.Scheduler, dynamicConfig));

			// The handler factory is resolved anew on each request, while the decompressing
			// handler factory is a singleton.
			builder.RegisterType<HttpClientHandlerFactory>().As<IHttpMessageHandlerFactory>();
			builder.RegisterType<DecompressingDelegatingHandlerFactory>().As<IDelegatingHandlerFactory>().SingleInstance();
		}
	}
}
