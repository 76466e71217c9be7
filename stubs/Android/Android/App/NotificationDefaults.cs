// Stands in for Android.App.NotificationDefaults: the device's defaults a notification uses.
using System;

namespace Android.App
{
    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1,
    }
}
