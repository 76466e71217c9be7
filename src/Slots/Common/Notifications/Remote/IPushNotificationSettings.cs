namespace Slots.Common.Notifications.Remote
{
    /// <summary>
    /// What the push service signs in to its vendor with.
    /// </summary>
    public interface IPushNotificationSettings
    {
        string ApiSdkKey { get; }

        /// <summary>
        /// The cloud messaging sender the device token is asked for.
        /// </summary>
        string SenderId { get; }
    }
}
