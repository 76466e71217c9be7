// Stand-in for the engine's platform file system: the app's assets are the files of a folder.
namespace Monosyne.Storage
{
    public class FileSystem : IFileSystem
    {
        public FileSystem(string assetsDirectory)
        {
            AssetStorage = new DirectoryFileStorage(assetsDirectory);
        }

        public IFileStorage AssetStorage { get; }
    }
}
