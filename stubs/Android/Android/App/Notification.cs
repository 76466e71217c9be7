// Stands in for Android.App.Notification: a built notification.
namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
    }
}
