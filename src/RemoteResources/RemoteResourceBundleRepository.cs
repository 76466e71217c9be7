/*
 * Keeps bundles keyed by their Id in one dictionary, which SetBundles replaces wholesale and
 * AddBundles extends; lookups and listings read from it and cast bundles to the bundle subtype the
 * caller picks.
 */
using System.Collections.Generic;
using System.Linq;
namespace RemoteResources
{
    public class RemoteResourceBundleRepository<TBundleId, TResource> where TBundleId : System.IEquatable<TBundleId> where TResource : IDownloadable<TBundleId>
    {
        readonly Dictionary<TBundleId, RemoteResourceBundle<TBundleId, TResource>> _allBundles;
        public RemoteResourceBundleRepository()
        {
            _allBundles = new Dictionary<TBundleId, RemoteResourceBundle<TBundleId, TResource>>();
        }
        public bool IsEmpty
        {
            get { return _allBundles.Count == 0; }
        }
        public IEnumerable<T> GetAll<T>() where T : RemoteResourceBundle<TBundleId, TResource>
        {
            // ToArray takes an array snapshot, and Cast throws InvalidCastException there if any
            // stored bundle is not a T.
            return _allBundles.Values.Cast<T>().ToArray();
        }
        public void SetBundles(RemoteResourceBundle<TBundleId, TResource>[] bundles)
        {
            // Clearing first means a duplicate Id inside the new array still throws from Add, with
            // the bundles before it already stored.
            _allBundles.Clear();
            foreach (RemoteResourceBundle<TBundleId, TResource> bundle in bundles)
            {
                _allBundles.Add(bundle.Id, bundle);
            }
        }
        public void AddBundles(RemoteResourceBundle<TBundleId, TResource>[] bundles)
        {
            foreach (RemoteResourceBundle<TBundleId, TResource> bundle in bundles)
            {
                // Add throws ArgumentException for an Id already stored, so AddBundles never
                // replaces an existing bundle.
                _allBundles.Add(bundle.Id, bundle);
            }
        }
        public TBundleId[] GetAllBundleIds()
        {
            return _allBundles.Keys.ToArray();
        }
        public T Get<T>(TBundleId bundleId)
            where T : RemoteResourceBundle<TBundleId, TResource>
        {
            RemoteResourceBundle<TBundleId, TResource> bundle;
            // An unknown Id leaves bundle null, so Get returns null instead of throwing; a stored
            // bundle of another subtype makes the cast throw.
            _allBundles.TryGetValue(bundleId, out bundle);
            return (T) bundle;
        }
    }
}
