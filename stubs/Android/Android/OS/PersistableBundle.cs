// Stands in for Android.OS.PersistableBundle: the state an activity keeps across restarts of the device.
namespace Android.OS
{
    public class PersistableBundle : Java.Lang.Object
    {
    }
}
