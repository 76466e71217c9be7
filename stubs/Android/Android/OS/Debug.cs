// Stands in for Android.OS.Debug: the memory the app's process uses, in kilobytes.
namespace Android.OS
{
    public static class Debug
    {
        /// <summary>
        /// Fills only two fields, from the host process's private bytes and working set, not from
        /// the page counts Android reads.
        /// </summary>
        public static void GetMemoryInfo(MemoryInfo memoryInfo)
        {
            using (var process = System.Diagnostics.Process.GetCurrentProcess())
            {
                memoryInfo.TotalPrivateDirty = (int) (process.PrivateMemorySize64 / 1024);
                memoryInfo.TotalPrivateClean = (int) System.Math.Max(0, (process.WorkingSet64 - process.PrivateMemorySize64) / 1024);
            }
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public int TotalPrivateDirty { get; internal set; }

            public int TotalPrivateClean { get; internal set; }
        }
    }
}
