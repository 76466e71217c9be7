/*
 * Keeps a per-bundle record of resources, loaded lazily from a derived store and written back
 * whole after each change. Every public method goes through GetInternal, which loads the
 * dictionary on first use and adds an empty list for an unknown bundle. Get returns clones, while
 * Set, Update and Delete edit the stored lists and then call Save.
 */
using System.Collections.Generic;
using System.Linq;

namespace RemoteResources
{
    public abstract class RemoteResourceSettings<TBundleId, TResource> where TResource : IDownloadable<TBundleId>, ICanClone<TResource>
    {
        private Dictionary<TBundleId, List<TResource>> _storedResources;

        protected abstract Dictionary<TBundleId,List<TResource>> Load(Dictionary<TBundleId, List<TResource>> defaultValue);
        protected abstract void Save(Dictionary<TBundleId, List<TResource>> value);

        public List<TResource> Get(TBundleId bundleId)
        {
            // Clones keep callers from editing stored entries without a Save.
            return GetInternal(bundleId).Select(r => r.Clone()).ToList();
        }

        public void Set(TBundleId bundleId, List<TResource> resources)
        {
            var list = GetInternal(bundleId);
            if (list == null)
            {
                _storedResources[bundleId] = list = new List<TResource>();
            }

            list.Clear();
            list.AddRange(resources);
            Save();
        }

        public void Update(TResource resource)
        {
            var list = GetInternal(resource.BundleId);
            // Entries match by FileName; an existing entry takes only the new Offset, while a new
            // entry is stored as the passed instance itself.
            var found = list.Find(r => r.FileName == resource.FileName);
            if (found != null)
            {
                found.Offset = resource.Offset;
            }
            else
            {
                list.Add(resource);
            }
            Save();
        }

        public void Delete(TResource resource)
        {
            var list = GetInternal(resource.BundleId);
            var found = list.Find(r => r.FileName == resource.FileName);
            if (found != null)
            {
                list.Remove(found);
            }
            // Save runs even when no entry matched.
            Save();
        }

        private List<TResource> GetInternal(TBundleId bundleId){
            Load();
            List<TResource> list;
            if (!_storedResources.TryGetValue(bundleId, out list))
            {
                list = new List<TResource>();
                _storedResources.Add(bundleId, list);
            }
            return list;
        }

        private void Load()
        {
            // The derived Load runs only while nothing is cached, and a null from it falls back to
            // an empty dictionary.
            _storedResources = _storedResources ?? Load(new Dictionary<TBundleId, List<TResource>>()) ?? new Dictionary<TBundleId, List<TResource>>();
        }

        private void Save()
        {
            Save(_storedResources);
        }
    }
}
