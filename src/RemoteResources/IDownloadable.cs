/*
 * Describes a downloadable item by URL, offset and size; the generic form adds bundle id, file
 * name, progress and a downloaded flag.
 */
namespace RemoteResources
{
    public interface IDownloadable
    {
        string Url { get; }
        int Offset { get; set; }
        int Size { get; set; }
    }

    public interface IDownloadable<out TBundleId> : IDownloadable
    {
        TBundleId BundleId { get; }
        string FileName { get; }
        float Progress { get; }
        bool IsDownloaded { get; }
    }
}
