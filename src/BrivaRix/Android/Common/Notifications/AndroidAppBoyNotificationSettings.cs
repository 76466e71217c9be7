/*
 * Hands the shared push-notification settings two dynamic-config key names: one for the Appboy SDK
 * key and one for the sender id.
 */
namespace BrivaRix.Android.Common.Notifications
{
    using Slots.Common.Config;
    using Slots.Common.DeviceInfo;
    using Slots.Common.Notifications.Remote;

    public class AndroidAppBoyNotificationSettings : PushNotificationSettings
    {
        public AndroidAppBoyNotificationSettings(UserSettings userSettings, IDynamicConfig dynamicConfig) : base(userSettings, dynamicConfig, "other:appboy_sdk_key_fcm", "other:appboy_sender_id")
        {
        }
    }
}
