/*
 * Wraps another manager so every call runs through a ThreadWithContext. Calls with no result are
 * handed over with Post, and their outcome is not passed back to the caller. Calls that return a
 * value, and Dispose, use Send and copy the inner result out through a captured local. Arguments
 * are captured in the lambdas as they are, so enumerables passed to Run or the process methods are
 * read only when the delegate runs.
 */
using System;
using System.Collections.Generic;

namespace RemoteResources
{
	public class RemoteResourceManagerAODecorator<TBundleId, TResource> : IRemoteResourceManager<TBundleId, TResource> 
	where TBundleId : IEquatable<TBundleId>
	where TResource : IDownloadable<TBundleId>
	{
		private readonly ThreadWithContext _context;
		private readonly IRemoteResourceManager<TBundleId, TResource> _remoteResourceManager;
		/// <summary>
		/// Fallback results: each getter starts from one of these, so if the delegate does not
		/// assign a value the caller gets an empty array or this one shared status instance.
		/// </summary>
		private readonly TBundleId[] _defaultGetAllBundeIds = new TBundleId[0];
		private readonly RemoteResourceStatus _defaultGetStatus = new RemoteResourceStatus();

		public RemoteResourceManagerAODecorator(ThreadWithContext context, IRemoteResourceManager<TBundleId, TResource> remoteResourceManager)
		{
			_context = context;
			_remoteResourceManager = remoteResourceManager;
		}

		public void Run(RemoteResourceBundle<TBundleId, TResource>[] bundles, 
						IEnumerable<TBundleId> pendingBundleIds, 
						IEnumerable<TBundleId> lockedBundleIds,
						bool preDownloadNextLocked = false,
						TBundleId nextUnlockedBundleId = default(TBundleId))
		{
			_context.Post(() => 
			_remoteResourceManager.Run(bundles, pendingBundleIds, lockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId));
		}

		public void ProcessNewBundles(RemoteResourceBundle<TBundleId, TResource>[] newBundles, IEnumerable<TBundleId> newPendingBundleIds, IEnumerable<TBundleId> newLockedBundleIds)
		{
			_context.Post(() => 
			_remoteResourceManager.ProcessNewBundles(newBundles, newPendingBundleIds, newLockedBundleIds));
		}

		public void ProcessNewUnlockedBundles(IEnumerable<TBundleId> newLockedBundleIds, bool preDownloadNextLocked = false, TBundleId nextUnlockedBundleId = default(TBundleId))
		{
			_context.Post(() => 
			_remoteResourceManager.ProcessNewUnlockedBundles(newLockedBundleIds, preDownloadNextLocked, nextUnlockedBundleId));
		}


		#region Other

		public TBundleId[] GetAllBundeIds()
		{
			var bundleIds = _defaultGetAllBundeIds;
			_context.Send(() => bundleIds = _remoteResourceManager.GetAllBundeIds());
			return bundleIds;
		}

		public RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize = false)
		{
			var status = _defaultGetStatus;
			_context.Send(() => status = _remoteResourceManager.GetStatus(bundleId, withSize));
			return status;
		}

		public bool IsDownloaded(TBundleId bundleId)
		{
			// Starts false, so the caller sees false if the delegate does not assign a result.
			var result = false;
			_context.Send(() => result = _remoteResourceManager.IsDownloaded(bundleId));
			return result;
		}

		public bool Update(TBundleId bundleId)
		{
			var result = false;
			// Update goes through Send rather than Post because the caller needs its bool result.
			_context.Send(() => result = _remoteResourceManager.Update(bundleId));
			return result;
		}

		#endregion

		public void Delete(TBundleId bundleId)
		{
			_context.Post(() => _remoteResourceManager.Delete(bundleId));
		}

		public void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode)
		{
			_context.Post(() => _remoteResourceManager.DownloadOrPrioritize(bundleId, ensureAllowedInLimitedMode));
		}

		public void SwitchDownloadMode(DownloadMode downloadMode)
		{
			_context.Post(() => _remoteResourceManager.SwitchDownloadMode(downloadMode));
		}

		public void CancelDownload(TBundleId bundleId)
		{
			_context.Post(() => _remoteResourceManager.CancelDownload(bundleId));
		}

		/// <summary>
		/// Dispose is sent to the context, so it runs after work that is already posted, and before
		/// this call returns.
		/// </summary>
		public void Dispose()
		{
			_context.Send(() => _remoteResourceManager.Dispose());
		}
	}
}
