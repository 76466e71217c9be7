/*
 * Returns a device GUID that stays the same across calls as long as storage works. It restores a
 * stored DeviceGuid; when none is found or restoring throws, it generates a new GUID, logs it and
 * tries to store it. Storage failures are only logged, so a value is always returned, but a GUID
 * that could not be stored is replaced by a fresh one on the next call.
 */
using System;
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.PersistentStorage;

namespace UserService.Authentication
{
    public class DeviceGuidProvider : IDeviceGuidProvider
    {
        private readonly IPersistentStorage _persistentStorage;
        private readonly UserServiceConfig _userServiceConfig;
        private readonly ILogger _logger;

        public DeviceGuidProvider(IPersistentStorage persistentStorage, UserServiceConfig userServiceConfig, ILogger logger)
        {
            _persistentStorage = persistentStorage;
            _userServiceConfig = userServiceConfig;
            _logger = logger;
        }
        
        public string GetDeviceGuid()
        {
            DeviceGuid deviceGuid = null;
            try
            {
                _persistentStorage.RestoreData(_userServiceConfig.DeviceGuidPersistentStorageKey, out deviceGuid);
            }
            catch (Exception e)
            {
                _logger.Log(LogLevel.Warn, $"IPersistentStorage.RestoreData() failed trying to restore data from file '{_userServiceConfig.DeviceGuidPersistentStorageKey}'. Error: {e.Message}");
            }

            // deviceGuid starts null, so this branch covers both a missing entry and a restore
            // that threw.
            if (deviceGuid == null)
            {
                // ToString gives the hyphenated 8-4-4-4-12 hexadecimal form, 36 characters in all.
                deviceGuid = new DeviceGuid(System.Guid.NewGuid().ToString());
                _logger.Log(LogLevel.Info, $"New device guid generated {deviceGuid.Value}");
                
                try
                {
                    _persistentStorage.StoreData(_userServiceConfig.DeviceGuidPersistentStorageKey, deviceGuid);
                }
                catch (Exception e)
                {
                    _logger.Log(LogLevel.Warn, $"IPersistentStorage.StoreData() failed trying to store data to file '{_userServiceConfig.DeviceGuidPersistentStorageKey}'. Error: {e.Message}");
                }
            }

            return deviceGuid.Value;
        }
    }
}
