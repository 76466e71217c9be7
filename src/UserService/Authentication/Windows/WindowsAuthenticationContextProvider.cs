/*
 * Creates the Windows part of an authentication context from the Udid; the base class adds the
 * shared fields. The constructor takes the advertising ID provider before the device info provider
 * and swaps them for the base call.
 */
using ClientLibraries.Common.Logger;

namespace UserService.Authentication.Windows
{
    public class WindowsAuthenticationContextProvider : AuthenticationContextProvider<IWindowsDeviceInfoProvider, IWindowsAuthenticationContext>
    {
        public WindowsAuthenticationContextProvider(IDeviceGuidProvider deviceGuidProvider, IAdvertisingIdProvider advertisingIdProvider, IWindowsDeviceInfoProvider windowsDeviceInfoProvider, ILogger logger) :
            base(deviceGuidProvider, windowsDeviceInfoProvider, advertisingIdProvider, logger)
        {
        }

        protected override IWindowsAuthenticationContext CreatePlatformAuthenticationContext()
        {
            // Unguarded read: an exception from GetUdid ends context creation.
            return new WindowsAuthenticationContext {Udid = _deviceInfoProvider.GetUdid()};
        }
    }
}
