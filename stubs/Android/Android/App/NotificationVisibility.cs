// Stands in for Android.App.NotificationVisibility: what the lock screen shows of a notification.
namespace Android.App
{
    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }
}
