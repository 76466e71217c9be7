/*
 * Declares one hook that receives a resource bundle to initialize, with bundle ids constrained to
 * be equatable.
 */
namespace RemoteResources
{
    public interface IRemoteResourceBundleInitializer<TBundleId, TResource>
        where TBundleId : System.IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        void InitializeBundle(RemoteResourceBundle<TBundleId, TResource> bundle);
    }
}
