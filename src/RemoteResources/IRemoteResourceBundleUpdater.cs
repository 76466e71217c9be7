/*
 * Declares a two-call contract on a bundle: HasUpdate answers whether an update exists, and Update
 * applies it.
 */
namespace RemoteResources
{
    public interface IRemoteResourceBundleUpdater<TBundleId, TResource>
        where TBundleId : System.IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        bool HasUpdate(RemoteResourceBundle<TBundleId, TResource> bundle);
        void Update(RemoteResourceBundle<TBundleId, TResource> bundle);
    }
}
