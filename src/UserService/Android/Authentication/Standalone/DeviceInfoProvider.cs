using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Telephony;
using UserService.Authentication.Android;

namespace UserService.Android.Authentication.Standalone
{
    /// <summary>
    /// The Android device details sent with a standalone sign-in, read from the system as
    /// AndroidLantavexDeviceInfoBase reads them. The open UDID of an Android device is its
    /// Android id.
    /// </summary>
    public class DeviceInfoProvider : IAndroidDeviceInfoProvider
    {
        private readonly Activity _activity;

        public DeviceInfoProvider(Activity activity)
        {
            _activity = activity;
        }

        private TelephonyManager TelephonyManager => _activity.GetSystemService(Context.TelephonyService) as TelephonyManager;

        public string GetAndroidId()
        {
            return global::Android.Provider.Settings.Secure.GetString(_activity.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);
        }

        /// <summary>
        /// Throws when the app may not read the device id; the authentication context then leaves
        /// it out.
        /// </summary>
        public string GetImei()
        {
            return TelephonyManager?.DeviceId;
        }

        public string GetSerialNumber()
        {
            return Build.Serial;
        }

        public string GetManufacturer()
        {
            return Build.Manufacturer;
        }

        public string GetModel()
        {
            return Build.Model;
        }

        public string GetName()
        {
            return Build.Device;
        }

        public string GetOsName()
        {
            return "Android";
        }

        public string GetOsVersion()
        {
            return Build.VERSION.Release;
        }

        public string GetCarrier()
        {
            return TelephonyManager?.NetworkOperatorName ?? string.Empty;
        }

        public string GetOpenUdid()
        {
            return GetAndroidId();
        }

        public bool IsWifiNetwork()
        {
            var connectivityManager = _activity.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
            return connectivityManager?.ActiveNetworkInfo?.Type == ConnectivityType.Wifi;
        }
    }
}
