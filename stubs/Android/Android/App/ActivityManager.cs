// Stands in for Android.App.ActivityManager: the device's memory, as this machine has it.
using System;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            var gc = GC.GetGCMemoryInfo();
            outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
            outInfo.AvailMem = Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; internal set; }

            public long TotalMem { get; internal set; }
        }
    }
}
