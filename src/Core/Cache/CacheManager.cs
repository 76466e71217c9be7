using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Core.Cache
{
    /// <summary>
    /// Keeps downloaded bodies as files in one folder, named by a hash of their key (the URI),
    /// so they outlive the process.
    /// </summary>
    public class CacheManager
    {
        private readonly string _directory;

        public CacheManager(string directory)
        {
            _directory = directory;
        }

        public bool TryGet(string key, out byte[] data)
        {
            var path = GetPath(key);
            if (!File.Exists(path))
            {
                data = null;
                return false;
            }

            data = File.ReadAllBytes(path);
            return true;
        }

        /// <summary>
        /// Written to a temporary file first, so a reader never sees half an entry.
        /// </summary>
        public void Put(string key, byte[] data)
        {
            Directory.CreateDirectory(_directory);
            var path = GetPath(key);
            var temporaryPath = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllBytes(temporaryPath, data);
            File.Move(temporaryPath, path, true);
        }

        private string GetPath(string key)
        {
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            return Path.Combine(_directory, Convert.ToHexString(hash));
        }
    }
}
