/*
 * Creates the Android part of an authentication context from the Android ID, IMEI and serial
 * number, and hands the new object to the base class, which then adds the shared device fields and
 * the advertising ID.
 */
using ClientLibraries.Common.Logger;

namespace UserService.Authentication.Android
{
    public class AndroidAuthenticationContextProvider : AuthenticationContextProvider<IAndroidDeviceInfoProvider, IAndroidAuthenticationContext>
    {
        public AndroidAuthenticationContextProvider(IDeviceGuidProvider deviceGuidProvider, IAndroidDeviceInfoProvider androidDeviceInfoProvider, IAdvertisingIdProvider advertisingIdProvider, ILogger logger) : 
            base(deviceGuidProvider, androidDeviceInfoProvider, advertisingIdProvider, logger)
        {
        }

        protected override IAndroidAuthenticationContext CreatePlatformAuthenticationContext()
        {
            // IMEI and serial number go through GetSafe, so an exception is logged as a warning
            // and that field stays null; the Android ID read below is unguarded and any exception
            // it throws ends context creation.
            var imei = GetSafe(_deviceInfoProvider.GetImei, "imei");
            var serialNumber = GetSafe(_deviceInfoProvider.GetSerialNumber, "serialNumber");
            var androidId = _deviceInfoProvider.GetAndroidId();
            
            return new AndroidAuthenticationContext
            {
                AndroidId = androidId,
                Imei = imei,
                SerialNumber = serialNumber
            };
        }
    }
}
