using Slots.Common.Config;
using Slots.Common.DeviceInfo;

namespace Slots.Common.Notifications.Remote
{
    /// <summary>
    /// Push settings read from the dynamic config under the keys a platform names; a missing key
    /// gives null. The user settings are not needed for these two values.
    /// </summary>
    public class PushNotificationSettings : IPushNotificationSettings
    {
        public PushNotificationSettings(UserSettings userSettings, IDynamicConfig dynamicConfig, string apiSdkKeyKey, string senderIdKey)
        {
            ApiSdkKey = dynamicConfig.GetValueSafe<string>(apiSdkKeyKey);
            SenderId = dynamicConfig.GetValueSafe<string>(senderIdKey);
        }

        public string ApiSdkKey { get; }

        public string SenderId { get; }
    }
}
