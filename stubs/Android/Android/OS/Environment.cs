// Stands in for Android.OS.Environment: the device's storage; the stand-in device has no external storage.
namespace Android.OS
{
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaRemoved = "removed";

        public static Java.IO.File DataDirectory =>
            new Java.IO.File(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create));

        public static string ExternalStorageState => MediaRemoved;

        public static Java.IO.File ExternalStorageDirectory => null;
    }
}
