// Stands in for Android.OS.Build: what the stand-in device reports of itself, a generic device of this machine's
// processor on Android 11.
using System.Runtime.InteropServices;

namespace Android.OS
{
    public static class Build
    {
        /// <summary>Android's value for a fact the device does not know.</summary>
        public const string Unknown = "unknown";

        public static string Manufacturer => Unknown;

        public static string Model => "generic";

        public static string Device => "generic";

        public static string Serial => Unknown;

        public static string CpuAbi => RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "arm64-v8a" : "x86_64";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;

            public static string Release => "11";
        }
    }
}
