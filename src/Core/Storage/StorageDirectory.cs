using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.Storage
{
    /// <summary>
    /// One directory of an XStorage; file names are relative to it.
    /// </summary>
    public class StorageDirectory
    {
        public StorageDirectory(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// Names of the files with the extension, oldest first.
        /// </summary>
        public IEnumerable<string> GetFileNames(string extension)
        {
            return new DirectoryInfo(Path).GetFiles("*" + extension)
                .OrderBy(f => f.CreationTimeUtc)
                .Select(f => f.Name)
                .ToList();
        }

        public void WriteText(string name, string text)
        {
            File.WriteAllText(System.IO.Path.Combine(Path, name), text);
        }

        public string ReadText(string name)
        {
            return File.ReadAllText(System.IO.Path.Combine(Path, name));
        }

        public void Delete(string name)
        {
            File.Delete(System.IO.Path.Combine(Path, name));
        }
    }
}
