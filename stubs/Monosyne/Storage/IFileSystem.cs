// Stand-in for the engine's file system of the platform (IPlatform.FileSystem): the stores of files the game reads.
namespace Monosyne.Storage
{
    public interface IFileSystem
    {
        /// <summary>The files packed with the app (its assets).</summary>
        IFileStorage AssetStorage { get; }
    }
}
