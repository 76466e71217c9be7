/*
 * Keeps each value as one text file named by its key under a base directory, serialized with the
 * injected formatter. Restore and remove first check that the file exists, so a missing key gives
 * false rather than an exception.
 */
using System.IO;
using Telrania.Serialization;

namespace ClientLibraries.Common.PersistentStorage
{
    public class NetFrameworkPersistentStorage : IPersistentStorage
    {
        private readonly string _persistentDataPath;
        private readonly IDtoFormatter _jsonSerializer;

        public NetFrameworkPersistentStorage(string persistentDataPath, IDtoFormatter jsonSerializer)
        {
            _persistentDataPath = persistentDataPath;
            _jsonSerializer = jsonSerializer;
        }

        /// <summary>
        /// Overwrites any file already stored under this key; the base directory must already
        /// exist.
        /// </summary>
        public void StoreData<T>(string key, T data)
        {
            var filename = FormatFilePath(key);

            var jsonData = _jsonSerializer.Serialize(data);

            File.WriteAllText(filename, jsonData);
        }

        public bool RestoreData<T>(string key, out T data)
        {
            var filename = FormatFilePath(key);

            if (!File.Exists(filename))
            {
                // A missing key is not an error: data gets the type's default and the result is
                // false.
                data = default(T);
                return false;
            }

            var jsonData = File.ReadAllText(filename);

            // Whatever the formatter returns is passed out; true means only that the file existed.
            data = _jsonSerializer.Deserialize<T>(jsonData);

            return true;
        }

        public bool RemoveData(string key)
        {
            var filename = FormatFilePath(key);

            if (!File.Exists(filename))
            {
                return false;
            }

            File.Delete(filename);

            return true;
        }

        private string FormatFilePath(string storageKey)
        {
            // The key is appended unchanged, so "a" under "/data" maps to "/data/a".
            return _persistentDataPath + "/" + storageKey;
        }
    }
}
