// Stand-in for the engine's Monosyne.Storage.IFileStorage: a store of files read by name (the app's assets).
using System.IO;

namespace Monosyne.Storage
{
    public interface IFileStorage
    {
        /// <summary>Opens the named file for reading; a missing file throws FileNotFoundException.</summary>
        Stream OpenRead(string fileName);
    }
}
