/*
 * An abstract base that holds the storage, device info, user settings and configs a platform's
 * Perion service needs, while derived classes implement starting the SDK, reporting purchases and
 * logging events. The base only keeps what its constructor is given and calls none of them.
 */
using System.Collections.Generic;
using Slots.Common.Config;
using Slots.Common.DeviceInfo;

namespace Slots.Common.AdExchange
{
    /// <summary>
    /// The Perion ad exchange: the platform's SDK is started once and told of purchases and game events.
    /// Implementations do nothing while GlobalClientSettings.IsPerionEnabled is off.
    /// </summary>
    public abstract class PerionServiceBase
    {
        /// <summary>
        /// Shared with derived classes, these are set once by the constructor and never changed
        /// here, and nothing checks them for null.
        /// </summary>
        protected readonly IKeyValueStorage _keyValueStorage;
        protected readonly ILantavexDeviceInfo _deviceInfo;
        protected readonly UserSettings _userSettings;
        protected readonly DynamicConfig _dynamicConfig;
        protected readonly GlobalClientSettings _globalClientSettings;

        protected PerionServiceBase(IKeyValueStorage keyValueStorage, ILantavexDeviceInfo deviceInfo, UserSettings userSettings,
            DynamicConfig dynamicConfig, GlobalClientSettings globalClientSettings)
        {
            _keyValueStorage = keyValueStorage;
            _deviceInfo = deviceInfo;
            _userSettings = userSettings;
            _dynamicConfig = dynamicConfig;
            _globalClientSettings = globalClientSettings;
        }

        /// <summary>
        /// The base keeps no started flag, so a derived class decides what a repeated call does.
        /// </summary>
        public abstract void Initialize();

        public abstract void ReportInAppPurchaseWithCurrency(string currencyType, double amount, string productId, string title, string itemDescription);

        public abstract void LogEvent(string eventName, Dictionary<string, string> parameters);
    }
}
