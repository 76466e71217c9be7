/*
 * Declares a resource settings store with an Initialize call, per-bundle Get and Set of resource
 * lists, and Update and Delete of single resources.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceSettings<in TBundleId, TResource>
        where TResource : IDownloadable<TBundleId>, ICanClone<TResource> 
    {
        void Initialize();
        List<TResource> Get(TBundleId bundleId);
        void Set(TBundleId bundleId, List<TResource> resources);
        void Update(TResource resource);
        void Delete(TResource resource);
    }
}
