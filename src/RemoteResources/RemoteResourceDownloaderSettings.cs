/*
 * Holds the downloader's options: throw on a failed verification (default true) and three download
 * attempts per resource.
 */
namespace RemoteResources
{
    public class RemoteResourceDownloaderSettings
    {
        public bool ThrowOnResourceVerifyError;
        public int NumberOfConsequentDownloadRetries;
        public RemoteResourceDownloaderSettings()
        {
            ThrowOnResourceVerifyError = true;
            NumberOfConsequentDownloadRetries = 3;
        }
    }
}
