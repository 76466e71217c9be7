// Stand-in for the engine's Android device info: read from the Android build and the process's memory.
using Monosyne.Device;

namespace Monosyne.Platform.Android
{
    public class AndroidDeviceInfo : IDeviceInfo
    {
        public string Model => global::Android.OS.Build.Model;

        public string Manufacturer => global::Android.OS.Build.Manufacturer;

        public ulong TotalMemory => (ulong) System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
    }
}
