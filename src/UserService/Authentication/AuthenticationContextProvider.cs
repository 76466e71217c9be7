/*
 * Builds a device authentication context on first request and caches it for every later call.
 * GetAuthenticationContext returns the cached object or awaits CreateAuthenticationContext. That
 * method first asks the platform subclass for a context already holding its own identifiers, then
 * writes the shared fields from the GUID provider, the device info provider and the advertising ID
 * provider onto it. Subclasses use GetSafe to make single reads optional, turning exceptions into
 * logged warnings.
 */
using System;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;

namespace UserService.Authentication
{
    public abstract class AuthenticationContextProvider<TDeviceInfoProvider, TAuthenticationContext> : IAuthenticationContextProvider<TAuthenticationContext>
        where TDeviceInfoProvider : IDeviceInfoProvider
        where TAuthenticationContext : class, IAuthenticationContext
    {
        private readonly IDeviceGuidProvider _deviceGuidProvider;
        private readonly IAdvertisingIdProvider _advertisingIdProvider;
        private readonly ILogger _logger;

        protected readonly TDeviceInfoProvider _deviceInfoProvider;
        /// <summary>
        /// Null until the first creation completes; afterwards it is returned without calling any
        /// provider again.
        /// </summary>
        protected TAuthenticationContext _authenticationContext;

        public AuthenticationContextProvider(IDeviceGuidProvider deviceGuidProvider, TDeviceInfoProvider deviceInfoProvider, IAdvertisingIdProvider advertisingIdProvider, ILogger logger)
        {
            _deviceGuidProvider = deviceGuidProvider;
            _deviceInfoProvider = deviceInfoProvider;
            _advertisingIdProvider = advertisingIdProvider;
            _logger = logger;
        }

        public async Task<TAuthenticationContext> GetAuthenticationContext()
        {
            // The assignment inside ?? both stores the newly built context and returns it.
            return _authenticationContext ?? (_authenticationContext = await CreateAuthenticationContext());
        }

        private async Task<TAuthenticationContext> CreateAuthenticationContext()
        {
            // The subclass builds the object, so platform-specific fields are set first and the
            // shared fields are layered on afterwards.
            var authenticationContext = CreatePlatformAuthenticationContext();
            authenticationContext.Guid = _deviceGuidProvider.GetDeviceGuid();
            authenticationContext.DeviceManufacturerName = _deviceInfoProvider.GetManufacturer();
            authenticationContext.DeviceModelName = _deviceInfoProvider.GetModel();
            authenticationContext.DeviceName = _deviceInfoProvider.GetName();
            authenticationContext.OsName = _deviceInfoProvider.GetOsName();
            authenticationContext.OsVersion = _deviceInfoProvider.GetOsVersion();
            authenticationContext.Carrier = _deviceInfoProvider.GetCarrier();
            authenticationContext.OpenUdid = _deviceInfoProvider.GetOpenUdid();
            // IsWifiNetwork returns a plain bool, so Wifi always has a value after creation.
            authenticationContext.Wifi = _deviceInfoProvider.IsWifiNetwork();
            // The advertising ID is the only asynchronous read, and it runs after all synchronous
            // fields have been set.
            authenticationContext.IdForAdvertiser = await _advertisingIdProvider.GetAdvertisingId();

            return authenticationContext;
        }

        protected abstract TAuthenticationContext CreatePlatformAuthenticationContext();

        /// <summary>
        /// Runs a single read; on any exception it logs a warning naming parameterName and returns
        /// default(T), which is null for strings, so one failing identifier does not stop context
        /// creation.
        /// </summary>
        protected T GetSafe<T>(Func<T> parameterProvider, string parameterName)
        {
            try
            {
                return parameterProvider();
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.Warn, $"Failed to get {parameterName}. Reason: {e.Message}");
            }
            return default(T);
        }
    }
}
