namespace Slots.Common.Notifications.Remote
{
    /// <summary>
    /// Tracks how the push service comes up.
    /// </summary>
    public interface IPushNotificationAnalytics
    {
        void TrackInitialized(bool success);
    }
}
