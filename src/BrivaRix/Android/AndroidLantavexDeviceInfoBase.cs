/*
 * Reports device, OS, memory, storage, network and app-package facts on Android by querying system
 * services, Build constants, the injected IDeviceInfo and the app's own PackageInfo. The
 * PackageInfo is read once in the constructor; most other members query the system afresh on every
 * read, while the ActivityManager is fetched lazily and kept. Subclasses supply the platform and
 * client-type values and may override the advertising hooks that Gaid reads through.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net.Wifi;
using Android.OS;

using Monosyne.Device;
using Monosyne.Ext;
using Monosyne.Utils;

using Slots.Common.DeviceInfo;
using Java.Lang;

using Environment = Android.OS.Environment;
using Math = Java.Lang.Math;

namespace BrivaRix.Android
{
    public abstract class AndroidLantavexDeviceInfoBase : ILantavexDeviceInfo
    {
        private readonly Activity _activity;
        private readonly IDeviceInfo _deviceInfo;
        private ActivityManager _activityManager;
        private readonly PackageInfo _packageInfo;
        private string _macAddress;
        private const string APP_DEV_VERSION = "4.10.1";

        public abstract string PlatformName { get; }
        public abstract string MarketType { get; }
        public abstract ClientType StandaloneClientType { get; }
        public abstract ClientType SocialNetworkClientType { get; }

        public abstract ClientType OneConnectClientType { get; }

        protected AndroidLantavexDeviceInfoBase(Activity activity, IDeviceInfo deviceInfo)
        {
            _activity = activity;
            _deviceInfo = deviceInfo;
            // Read once with the MetaData flag; ApplicationVersion and ResourcesDeviceType both
            // depend on this snapshot.
            _packageInfo = _activity.PackageManager.GetPackageInfo(_activity.PackageName, PackageInfoFlags.MetaData);
        }


        #region ILantavexDeviceInfo implementation

        public string UserServicePlatform => "android";

        private ActivityManager ActivityManager
        {
            // Fetched on first use and kept; if the cast yields null, the ?? retries the lookup on
            // the next read.
            get => _activityManager ?? (_activityManager = _activity.GetSystemService(Context.ActivityService) as ActivityManager);
        }

        public long AvailableDeviceFreeSpace
        {
            get
            {
                var dataPath = new StatFs(Environment.DataDirectory.Path);
                // Both factors are widened to long before multiplying so large partitions do not
                // overflow int, e.g. 4096-byte blocks times 1,000,000 free blocks gives
                // 4,096,000,000 bytes.
                long dataSpace = (long)dataPath.BlockSize * (long)dataPath.AvailableBlocks;
                // Without mounted external storage only the data partition counts; otherwise the
                // smaller free size wins, e.g. 2 GB internal and 8 GB external gives 2 GB.
                if (Environment.ExternalStorageState != Environment.MediaMounted)
                    return dataSpace;
                var exPath = new StatFs(Environment.ExternalStorageDirectory.Path);
                long exSpace = (long)exPath.BlockSize * (long)exPath.AvailableBlocks;
                return Math.Min(dataSpace, exSpace);
            }
        }

        public DeviceType HardwareDeviceType
        {
            get
            {
                var telephonyManager = _activity.GetSystemService(Context.TelephonyService) as global::Android.Telephony.TelephonyManager;
                // A missing telephony service falls through to Phone; only a present manager whose
                // phone type is None marks a tablet.
                if (telephonyManager != null)
                {
                    if (telephonyManager.PhoneType == global::Android.Telephony.PhoneType.None)
                        return DeviceType.Tablet;
                }
                return DeviceType.Phone;
            }
        }

        public Monosyne.Size ResourcesSize => new Monosyne.Size(854, 480);
        /// <summary>
        /// GetOffset takes the current instant, so daylight saving is included; dividing by
        /// 3,600,000 ms gives hours, e.g. 19,800,000 ms gives 5.5, and a null default zone gives 0.
        /// </summary>
        public double TimeZoneOffset => Java.Util.TimeZone.Default?.GetOffset(new Java.Util.Date().Time) / 3600000f ?? 0;

        public string ApplicationVersion => _packageInfo.VersionName;

        public string DeviceUniqueIdentifier => global::Android.Provider.Settings.Secure.GetString(_activity.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);

        public ClientType AppleSignInClientType => throw new NotImplementedException("Apple sign in not supported on this platform");

        private WifiInfo ConnectionInfo
        {
            get
            {
                var wifiManager = _activity.GetSystemService(Context.WifiService) as WifiManager;
                return wifiManager == null ? null : wifiManager.ConnectionInfo;
            }
        }

        /// <summary>
        /// Each read with Wi-Fi info available refreshes the cached address; without a Wi-Fi
        /// manager the last cached value is returned, which is null before any successful read.
        /// </summary>
        public string MacAddress => ConnectionInfo != null ? _macAddress = ConnectionInfo.MacAddress : _macAddress;

        public string OsName => "Android";
        public string DeviceName => Build.Device;

        /// <summary>
        /// Model and manufacturer come from the injected IDeviceInfo, while DeviceName, VendorId
        /// and OsVersion read Build directly.
        /// </summary>
        public string DeviceModel => _deviceInfo.Model;
        public string Manufacturer => _deviceInfo.Manufacturer;
        public string OsVersion => Build.VERSION.Release;
        public string VendorId => Build.Manufacturer;

        public long RamTotal => (long)_deviceInfo.TotalMemory;

        public long RamAvailable
        {
            get
            {
                var memInfo = new ActivityManager.MemoryInfo();
                ActivityManager.GetMemoryInfo(memInfo);
                return memInfo.AvailMem;
            }
        }

        public long RamUsageByApp
        {
            get
            {
                var memInfo = new global::Android.OS.Debug.MemoryInfo();
                global::Android.OS.Debug.GetMemoryInfo(memInfo);
                // Debug.MemoryInfo reports kilobytes; private clean pages are added only from
                // KitKat on, and the sum is scaled to bytes, e.g. 50,000 KB dirty plus 10,000 KB
                // clean gives 61,440,000 bytes.
                long referencedMemKB = memInfo.TotalPrivateDirty;
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                    referencedMemKB += memInfo.TotalPrivateClean;
                return referencedMemKB * 1024;
            }
        }

        public PlatformType PlatformType => PlatformType.Android;
        /// <summary>
        /// Decided by version code alone: 40000 through 49999 is Tablet, e.g. 41002 is Tablet while
        /// 50000 is Phone.
        /// </summary>
        public DeviceType ResourcesDeviceType => _packageInfo.VersionCode >= 40000 && _packageInfo.VersionCode < 50000 ? DeviceType.Tablet : DeviceType.Phone;

        /// <summary>
        /// Default is an empty id; Gaid reads through this hook, so an override changes both.
        /// </summary>
        public virtual string GetAdvertisingId()
        {
            return "";
        }

        public virtual bool IsLimitedTracking()
        {
            return false;
        }

        public string Carrier
        {
            get
            {
                var telephonyManager = _activity.GetSystemService(Context.TelephonyService) as global::Android.Telephony.TelephonyManager;
                return telephonyManager == null ? "" : telephonyManager.NetworkOperatorName;
            }
        }

        public int MNC => GetNerworkOperatorParam(NerworkOperatorType.MNC);

        public int MCC => GetNerworkOperatorParam(NerworkOperatorType.MCC);

        public string SystemArchitecture => Build.CpuAbi;

        /// <summary>
        /// Idfa is always empty here, and Idfv reuses VendorId, that is Build.Manufacturer.
        /// </summary>
        public string Idfa => "";

        public string Idfv => VendorId;

        public string Gaid => GetAdvertisingId();

        #endregion

        /// <summary>
        /// Splits the operator code into country code (first three digits) and network code (the
        /// rest), e.g. "310260" gives MCC 310 and MNC 260, "26201" gives 262 and 1. A missing
        /// service, null or a code under five characters yields 0, and an unparsable part also
        /// yields 0 because TryParse sets its out value to 0 on failure.
        /// </summary>
        private int GetNerworkOperatorParam(NerworkOperatorType paramType)
        {
            var telephonyManager = _activity.GetSystemService(Context.TelephonyService) as global::Android.Telephony.TelephonyManager;
            string operatorCode = telephonyManager != null ? telephonyManager.NetworkOperator : "";
            if (operatorCode == null || operatorCode.Length < 5)
                return 0;
            int retVal = 0;
            switch (paramType)
            {
                case NerworkOperatorType.MCC:
                    int.TryParse(operatorCode.Substring(0, 3), out retVal);
                    break;
                case NerworkOperatorType.MNC:
                    int.TryParse(operatorCode.Substring(3, operatorCode.Length - 3), out retVal);
                    break;
            }
            return retVal;
        }

        private enum NerworkOperatorType
        {
            MCC,
            MNC
        }
    }
}
