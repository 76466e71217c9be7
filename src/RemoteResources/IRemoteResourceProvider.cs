/*
 * Declares a lookup that returns the list of cloneable remote resources for a bundle id.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceProvider<in TBundleId, TResource>
        where TResource : IDownloadable<TBundleId>, ICanClone<TResource>
    {
        List<TResource> GetRemoteResources(TBundleId bundleId);
    }
}
