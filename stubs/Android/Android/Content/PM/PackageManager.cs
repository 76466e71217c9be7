// Stands in for Android.Content.PM.PackageManager: on the stand-in device the only package installed besides the
// system's launcher is the app itself, sideloaded (no installer), its version that of the app's assembly.
using System;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The package of the device's home screen.</summary>
        public const string LauncherPackage = "com.android.launcher3";

        private readonly Context _context;

        internal PackageManager(Context context)
        {
            _context = context;
        }

        private Assembly AppAssembly => Application.Context?.GetType().Assembly;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != _context.PackageName || AppAssembly == null)
                throw new NameNotFoundException(packageName);
            var version = AppAssembly.GetName().Version ?? new Version(1, 0);
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = $"{version.Major}.{version.Minor}.{Math.Max(0, version.Build)}",
                VersionCode = version.Major * 10000 + version.Minor * 100 + Math.Max(0, version.Build),
            };
        }

        /// <summary>The app's launcher activity, the one its manifest marks MainLauncher; null for any other package.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != _context.PackageName || AppAssembly == null)
                return null;
            var launcher = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
            if (launcher == null)
                return null;
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName);
            intent.Component = new ComponentName(packageName, launcher.GetCustomAttribute<ActivityAttribute>(false).Name ?? launcher.FullName);
            return intent;
        }

        /// <summary>The home intent goes to the system's launcher; nothing else takes an intent here.</summary>
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags)
        {
            if (intent.Action != Intent.ActionMain || !intent.HasCategory(Intent.CategoryHome))
                return null;
            return new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = LauncherPackage, Name = LauncherPackage + ".Launcher" } };
        }

        /// <summary>The receivers registered for the intent's action.</summary>
        public System.Collections.Generic.IList<ResolveInfo> QueryBroadcastReceivers(Intent intent, PackageInfoFlags flags) =>
            Context.ReceiversFor(intent.Action).Select(r => new ResolveInfo
            {
                ActivityInfo = new ActivityInfo { PackageName = _context.PackageName, Name = r.GetType().FullName },
            }).ToList();

        public string GetInstallerPackageName(string packageName)
        {
            if (packageName != _context.PackageName)
                throw new Java.Lang.IllegalArgumentException("Unknown package: " + packageName);
            return null;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}
