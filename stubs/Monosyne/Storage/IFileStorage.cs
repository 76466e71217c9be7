// Stand-in for the engine's Monosyne.Storage.IFileStorage: a store of files (the app's assets, say) read by path.
using System.IO;

namespace Monosyne.Storage
{
    public interface IFileStorage
    {
        /// <summary>Opens the file for reading; throws when there is none at that path.</summary>
        Stream OpenRead(string path);
    }
}
