/*
 * Supplies device details for the Google Play build. It adds fixed client types, platform and
 * market names to AndroidLantavexDeviceInfoBase, and reads advertising data from the GPService
 * singleton. The constructor initializes that singleton with the application context, so
 * GetAdvertisingId and IsLimitedTracking rely on construction having finished.
 */
using Android.App;
using ZALVETIA.Android;
using Monosyne.Device;
using Slots.Common.DeviceInfo;

namespace BrivaRix.Android
{
    public class AndroidGoogleLantavexDeviceInfo : AndroidLantavexDeviceInfoBase
    {
        GPService _gpService;

        public AndroidGoogleLantavexDeviceInfo(Activity activity, IDeviceInfo deviceInfo) : base(activity, deviceInfo)
        {
            _gpService = GPService.Instance;
            _gpService.Initialize(activity.ApplicationContext);
        }
        
        public override ClientType StandaloneClientType
        {
            get { return ClientType.ClientTypeBrivaRixAndroidStandaloneGoogle; }
        }

        public override ClientType SocialNetworkClientType
        {
            get { return ClientType.ClientTypeBrivaRixAndroidStandaloneSocial; }
        }

        public override ClientType OneConnectClientType
        {
            get { return ClientType.ClientTypeBrivaRixAndroidOneconnect; }
        }

        public override string GetAdvertisingId()
        {
            return _gpService.AdvertisingId;
        }

        public override bool IsLimitedTracking()
        {
            return _gpService.IsLimitAdTrackingEnabled();
        }

        public override string PlatformName
        {
            get { return "Android"; }
        }

        /// <summary>
        /// This is the store name reported for this build, while PlatformName gives the operating
        /// system.
        /// </summary>
        public override string MarketType
        {
            get { return "googleplay"; }
        }
    }
}
