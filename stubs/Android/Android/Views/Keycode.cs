// Stands in for Android.Views.Keycode: the device's keys the stand-in sends.
namespace Android.Views
{
    public enum Keycode
    {
        Back = 4,
    }
}
