// Stand-in for a store of files of the engine (Monosyne.Storage): the files of one folder, read by their path in it.
using System.IO;

namespace Monosyne.Storage
{
    public class DirectoryFileStorage : IFileStorage
    {
        private readonly string _directory;

        public DirectoryFileStorage(string directory)
        {
            _directory = directory;
        }

        public Stream OpenRead(string fileName)
        {
            var path = Path.Combine(_directory, fileName);
            if (!File.Exists(path)) throw new FileNotFoundException("No such asset", fileName);
            return File.OpenRead(path);
        }
    }
}
