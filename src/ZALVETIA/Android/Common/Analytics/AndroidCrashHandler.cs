/*
 * Sets up and runs crash reporting through static state. Initialize does nothing unless
 * MainActivity reports a correct instance state. Otherwise it records the installer package name,
 * builds the platform info, storage and sender, and configures CrashCollector. It then clears
 * crashes from a previous version when the version changed, starts the handler and sends stored
 * crashes. Any failure during setup is logged. CollectAndroid and Die are the callbacks given to
 * the static CrashHandler: one collects an exception, and the other flushes logs, finishes the
 * activity and kills the process.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using Android.Content;
using BrivaRix.Android;
using ZALVETIA.Common.Analytics;
using ZALVETIA.Common.Analytics.CrashSender;
using Core.Crashes;
using Core.Storage;
using Monosyne.Storage;
using Slots.Common;
using Slots.Common.DeviceInfo;
using BrivaRix.Android.Common;
using XLog;

namespace ZALVETIA.Android.Common.Analytics
{
	public class AndroidCrashHandler : CrashHandlerBase
	{
		static string InstallerPackageName;
		/// <summary>
		/// Built when the class is first used, but crashes are handled only after Init is called
		/// during Initialize.
		/// </summary>
		static readonly CrashHandler CrashHandler = new CrashHandler(CollectAndroid, Die, false);

		static Action FinishAndroidActivity;

		public static void Initialize(
			Context context,
			string hockeyAppId,
			string crashReportsPath,
			IFileStorage assetsStorage,
			Func<HttpClient> httpClientFactory,
			ILantavexDeviceInfo deviceInfo,
			RootEventAggregator rootEventAggregator,
			IAndroidVersionCodeBuilder versionCodeBuilder,
			VersionUpdateStatus versionUpdateStatus,
			Action finishAndroidActivity)
		{
			if (!MainActivity.IsInstanceStateCorrect)
				return;

			var platformDirectory = new XStorage().OpenDirectory(crashReportsPath);

			FinishAndroidActivity = finishAndroidActivity;

			try
			{
				// If this lookup fails, the name stays null and the crash description reports it
				// as SIDE_LOADED.
				InstallerPackageName = context.PackageManager.GetInstallerPackageName(context.PackageName);
			}
			catch (Exception ex)
			{
				Log.Warn("Failed to retrieve installer package name.", ex);
			}

			try
			{
				var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);

				var crashPlatformInfo = new CrashPlatformInfo
				{
					AppPackageName = packageInfo.PackageName,
					AppVersion = deviceInfo.ApplicationVersion,
					AppVersionName = versionCodeBuilder.GetVersionCode(packageInfo.VersionCode, deviceInfo.ApplicationVersion),
					Manufacturer = "Microsoft",
					Model = global::Android.OS.Build.Model,
					OsPlatform = "Windows",
					OsVersionKey = "Windows",
					OsVersion = global::Android.OS.Build.VERSION.Release,
					Architecture = deviceInfo.SystemArchitecture,
					SdkName = "custom.winforms",
					SdkVersion = "1.0.0",
					GitInfo = GetGitInfo(assetsStorage),
					ApplicationStartDate = DateTime.UtcNow
				};

				var platformStorage = new PlatformStorage(platformDirectory);
				var sender = new AppCenterCrashSender(hockeyAppId, httpClientFactory);
				// Each crash the sender sends is re-raised as the root event aggregator's
				// CrashSent event.
				sender.CrashSending += rootEventAggregator.CrashSent.Raise;

				CrashCollector.Init(platformStorage, new PlatformInfoWriter(crashPlatformInfo), sender)
					.SetExceptionWriter(new MonoExceptionWriter())
					.SetDescriptionLoader(DescriptionLoader)
					.SetContactInfo(null, $"Ver: {Assembly.GetExecutingAssembly().GetName().Version.Revision}");

				// The callback runs only when the version changed since the last start.
				versionUpdateStatus.ExecuteActionIfVersionWasUpdated(DeleteCrashesFromPreviousVersion);

				CrashHandler.Init();

				SendCrashes();
			}
			catch (Exception e)
			{
				Log.Error("Failed to setup crash logging", e);
			}
		}

		static void Die()
		{
			if (LogManager.Default != null)
			{
				LogManager.Default.Flush();
			}

			FinishAndroidActivity();

			Process.GetCurrentProcess().Kill();
			Environment.Exit(10);
		}

		public static void CollectAndroid(Exception e)
		{
			try
			{
				// The handler is attached for this one collection only; the finally block detaches
				// it even after an early return or a failure.
				CrashCollector.Current.InternalExceptionOccured += OnCrashCollectorInternalExceptionOccured;

				// This runs before the instance-state check, so the last login user ID is set even
				// when collection is skipped.
				CrashCollectorHelper.SetLastLoginUserId();

				if (!MainActivity.IsInstanceStateCorrect)
					return;

				CrashCollector.Current.Collect(e);
			}
			catch (Exception ex)
			{
				Log.Error("Collect failed", ex);
			}
			finally
			{
				CrashCollector.Current.InternalExceptionOccured -= OnCrashCollectorInternalExceptionOccured;
			}
		}

		static string DescriptionLoader(Exception exception)
		{
			// For example, a null installer name gives "Package Installer Name: SIDE_LOADED", a
			// blank line, then the description text.
			return $"Package Installer Name: {InstallerPackageName ?? "SIDE_LOADED"}\r\n\r\n" +
				AppCenterDescriptionProvider.Load(exception);
		}
	}
}
