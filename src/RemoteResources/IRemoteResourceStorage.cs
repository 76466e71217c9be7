/*
 * Abstracts file access by path: read or read-write streams, deletion, int file size and long free
 * space; the generic form adds a per-path resource description.
 */
using System.IO;

namespace RemoteResources
{
    public interface IRemoteResourceStorage
    {
        Stream OpenRead(string path);
        Stream OpenReadWrite(string path);
        void DeleteFile(string path);
        int GetFileSize(string path);
        long GetAvailableSpace();
    }

    public interface IRemoteResourceStorage<out TRemoteResourceDescription> : IRemoteResourceStorage
    {
        TRemoteResourceDescription GetResourceDescription(string path);
    }
}
