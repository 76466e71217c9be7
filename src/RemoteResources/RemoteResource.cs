/*
 * Base class for one downloadable file. Subclasses supply the URL and the file name. Offset and
 * Size are the counters DownloadWorker moves, and Progress and IsDownloaded are derived from them.
 */
using System;

namespace RemoteResources
{
    public abstract class RemoteResource<TBundleId> : IDownloadable<TBundleId>, IDownloadable, ICanClone<RemoteResource<TBundleId>>
    {
        private int _size;

		public event Action<RemoteResource<TBundleId>> SizeChanged = a => { };

        public abstract string Url { get; }

        public abstract string FileName { get; }

        public TBundleId BundleId { get; set; }

        public int Offset { get; set; }
        
		/// <summary>
		/// Every assignment raises SizeChanged, even when the value is the same.
		/// </summary>
		public int Size
		{
            get { return _size; }
            set
            {
                _size = value;
                SizeChanged(this);
            }
	    }

        /// <summary>
        /// With Size 0 this is a float division by zero: NaN when Offset is 0, and infinity
        /// otherwise.
        /// </summary>
        public float Progress => (float) Offset/Size;
        
        /// <summary>
        /// Size must be positive, so a resource whose size was never known never counts as
        /// downloaded.
        /// </summary>
        public bool IsDownloaded => Size > 0 && Offset == Size;

        /// <summary>
        /// Shallow copy. The SizeChanged delegate is copied too, so the clone notifies the same
        /// subscribers.
        /// </summary>
        public virtual RemoteResource<TBundleId> Clone()
        {
            return (RemoteResource<TBundleId>) MemberwiseClone();
        }
    }
}
