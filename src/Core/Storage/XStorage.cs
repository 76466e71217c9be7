using System.IO;

namespace Core.Storage
{
    /// <summary>
    /// Storage on the device's own file system.
    /// </summary>
    public class XStorage
    {
        /// <summary>
        /// The directory at the path, created when it is not there yet.
        /// </summary>
        public StorageDirectory OpenDirectory(string path)
        {
            Directory.CreateDirectory(path);
            return new StorageDirectory(path);
        }
    }
}
