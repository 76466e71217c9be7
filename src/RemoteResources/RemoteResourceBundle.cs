/*
 * Groups resources under one bundle id and reports their combined progress as bytes done over
 * total bytes. Equality compares the bundle ids only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteResources
{
    public class RemoteResourceBundle<TBundleId, TResource> : IDownloadableBundle<TBundleId>, IEquatable<RemoteResourceBundle<TBundleId, TResource>>, IEquatable<IDownloadableBundle<TBundleId>> where TBundleId : IEquatable<TBundleId> where TResource : IDownloadable<TBundleId>
    {
        private readonly List<TResource> _resources = new List<TResource>();

        public TBundleId Id { get; set; }
        
        /// <summary>
        /// The cast through object relies on IEnumerable&lt;T&gt; covariance, so it works when
        /// TResource is a reference type.
        /// </summary>
        IEnumerable<IDownloadable<TBundleId>> IDownloadableBundle<TBundleId>.Items => (IEnumerable<IDownloadable<TBundleId>>)(object)_resources;
        
		public float Progress
	    {
		    get
		    {
			    var result = 0f;

			    if (Resources != null && Resources.Count > 0)
			    {
				    // Example: sizes 100 and 300 with offsets 100 and 50 give 150 / 400 = 0.375.
				    // An empty list gives 0. A non-empty list whose sizes are all 0 divides by
				    // zero in float arithmetic.
				    result = (float) Resources.Sum(p => p.Offset)/Resources.Sum(p => p.Size);
			    }

			    return result;
		    }
	    }
        
		public List<TResource> Resources => _resources;

        /// <summary>
        /// Only Id is compared, so two bundles with different resources but the same id are equal.
        /// </summary>
        public bool Equals(RemoteResourceBundle<TBundleId, TResource> other)
        {
            return other != null && Id.Equals(other.Id);
        }

        public bool Equals(IDownloadableBundle<TBundleId> other)
        {
            return other != null && Id.Equals(other.Id);
        }
    }
}
