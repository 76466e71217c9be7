// Stands in for Android.OS.StatFs: the blocks of the file system that holds a path.
using System.IO;

namespace Android.OS
{
    public class StatFs : Java.Lang.Object
    {
        private const int Block = 4096;
        private readonly DriveInfo _drive;

        public StatFs(string path)
        {
            _drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
        }

        public int BlockSize => Block;

        public int AvailableBlocks => (int) System.Math.Min(int.MaxValue, _drive.AvailableFreeSpace / Block);
    }
}
