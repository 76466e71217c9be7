/*
 * Declares a check of one downloadable resource, with a flag asking for thorough verification.
 */
namespace RemoteResources
{
    public interface IRemoteResourceVerifier
    {
        bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough);
    }
}
