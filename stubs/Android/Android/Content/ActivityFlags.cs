// Stands in for Android.Content.ActivityFlags: the flags of an intent that starts an activity.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearTop = 0x4000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTask = 0x8000,
        ReorderToFront = 0x20000,
        NoHistory = 0x40000000,
    }
}
