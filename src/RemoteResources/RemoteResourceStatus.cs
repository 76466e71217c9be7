/*
 * Snapshot of one bundle's state filled by GetStatus; Size stays 0 unless requested.
 */
namespace RemoteResources
{
	public class RemoteResourceStatus
	{
		public bool IsDownloading;
		public bool IsInQueue;
		public bool IsDownloaded;
		public bool HasUpdate;
		public bool IsPending;
		public bool IsDelayed;
		public int Size;
	}
}
