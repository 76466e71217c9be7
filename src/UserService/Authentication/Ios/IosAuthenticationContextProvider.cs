/*
 * Creates the iOS part of an authentication context from the vendor identifier; the base class
 * then fills in the shared fields.
 */
using ClientLibraries.Common.Logger;

namespace UserService.Authentication.Ios
{
    public class IosAuthenticationContextProvider : AuthenticationContextProvider<IIosDeviceInfoProvider, IIosAuthenticationContext>
    {
        public IosAuthenticationContextProvider(IDeviceGuidProvider deviceGuidProvider, IAdvertisingIdProvider advertisingIdProvider, IIosDeviceInfoProvider deviceInfoProvider, ILogger logger) : 
            base(deviceGuidProvider, deviceInfoProvider, advertisingIdProvider, logger)
        {
        }

        protected override IIosAuthenticationContext CreatePlatformAuthenticationContext()
        {
            // Read without GetSafe, so any exception here ends context creation.
            var idForVendor = _deviceInfoProvider.GetVendorIdentifier();
            
            return new IosAuthenticationContext
            {
                IdForVendor = idForVendor
            };
        }
    }
}
