/*
 * Tracks which bundles are downloaded, pending, empty or locked, and drives a download queue from
 * that state. Run must be called once first: it loads bundles into the repository, lets the
 * initializer classify them, reports progress and may queue the next locked bundle. Bundles and
 * unlocks that arrive later go through ProcessNewBundles and ProcessNewUnlockedBundles. Queue
 * events feed results back, moving bundles into the downloaded list or back to pending, and Delete
 * and Update take bundles out of the downloaded list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using XLog;

namespace RemoteResources
{
	public class RemoteResourceManager<TBundleId, TResource> : IRemoteResourceManager<TBundleId, TResource> 
	where TBundleId : IEquatable<TBundleId>
	where TResource : RemoteResource<TBundleId>, IDownloadable<TBundleId>, ICanClone<TResource>
	{
		private readonly RemoteResourceManagerSettings _remoteResourceManagerSettings;

		private readonly IRemoteResourceBundleInitializer<TBundleId, TResource> _remoteResourceBundleInitializer;
		private readonly IRemoteResourceBundleUpdater<TBundleId, TResource> _remoteResourceBundleUpdater;
		private readonly RemoteResourceBundleRepository<TBundleId, TResource> _bundleRepository;
		private readonly RemoteResourceDownloadQueue<TBundleId, TResource> _remoteResourceDownloadQueue;
		private readonly IRemoteResourceSettings<TBundleId, TResource> _settings;
		private readonly IRemoteResourceStorage _storage;
		private readonly ProgressReporter<TBundleId> _progressReporter;
		/// <summary>
		/// The four id lists are the manager's whole record of bundle state; Run and
		/// ProcessNewBundles fill them, then queue events, Delete, Update and unlocking change
		/// them.
		/// </summary>
		private readonly List<TBundleId> _downloadedBundleIds;
		private readonly List<TBundleId> _pendingBundleIds;
		private readonly List<TBundleId> _emptyBundleIds;
		private readonly List<TBundleId> _lockedBundleIds;

		/// <summary>
		/// Set by the first Run; a second Run throws, and ProcessNewUnlockedBundles throws until it
		/// is set.
		/// </summary>
		private bool _ran;

		public RemoteResourceManager(RemoteResourceManagerSettings remoteResourceManagerSettings,
									IRemoteResourceBundleInitializer<TBundleId, TResource> remoteResourceBundleInitializer,
									IRemoteResourceBundleUpdater<TBundleId, TResource> remoteResourceBundleUpdater,
									RemoteResourceBundleRepository<TBundleId, TResource> remoteResourceBundleRepository,
									RemoteResourceDownloadQueue<TBundleId, TResource> remoteResourceDownloadQueue,
									IRemoteResourceSettings<TBundleId, TResource> settings,
									IRemoteResourceStorage storage,
									ProgressReporter<TBundleId> progressReporter)
		{
			_remoteResourceManagerSettings = remoteResourceManagerSettings;
			_remoteResourceBundleInitializer = remoteResourceBundleInitializer;
			_remoteResourceBundleUpdater = remoteResourceBundleUpdater;
			_settings = settings;
			_storage = storage;
			_progressReporter = progressReporter;

			_bundleRepository = remoteResourceBundleRepository;
			_remoteResourceDownloadQueue = remoteResourceDownloadQueue;
			// The manager subscribes here and unsubscribes in Dispose, which also disposes the
			// queue, so the queue's lifetime ends with this manager.
			_remoteResourceDownloadQueue.Downloaded += OnRemoteResourceDownloaded;
			_remoteResourceDownloadQueue.DownloadCanceled += OnRemoteResourceDownloadCanceled;
			_remoteResourceDownloadQueue.DownloadFailed += OnRemoteResourceDownloadFailed;
			_remoteResourceDownloadQueue.DownloadStarting += OnRemoteResourceDownloadStarting;

			_downloadedBundleIds = new List<TBundleId>();
			_pendingBundleIds = new List<TBundleId>();
			_emptyBundleIds = new List<TBundleId>();
			_lockedBundleIds = new List<TBundleId>();
		}

		public virtual void Dispose()
		{
			_remoteResourceDownloadQueue.Downloaded -= OnRemoteResourceDownloaded;
			_remoteResourceDownloadQueue.DownloadCanceled -= OnRemoteResourceDownloadCanceled;
			_remoteResourceDownloadQueue.DownloadFailed -= OnRemoteResourceDownloadFailed;
			_remoteResourceDownloadQueue.DownloadStarting -= OnRemoteResourceDownloadStarting;
			_remoteResourceDownloadQueue.Dispose();
		}

		public TBundleId[] GetAllBundeIds()
		{
			return _bundleRepository.GetAllBundleIds();
		}

		public RemoteResourceStatus GetStatus(TBundleId bundleId, bool withSize = false)
		{
			var status = new RemoteResourceStatus
							{
								IsDownloading = IsDownloading(bundleId),
								IsInQueue = IsInQueue(bundleId),
								IsDownloaded = IsDownloaded(bundleId),
								HasUpdate = HasUpdate(bundleId),
								IsPending = IsPending(bundleId),
								IsDelayed = IsDelayed(bundleId)
							};
			// Size is computed only on request because GetSize sums the sizes of every resource in
			// the bundle.
			if (withSize)
			{
				status.Size = GetSize(bundleId);
			}

			return status;
		}

		public bool IsDownloading(TBundleId bundleId)
		{
			return _remoteResourceDownloadQueue.IsDownloading(bundleId);
		}

		public bool IsInQueue(TBundleId bundleId)
		{
			return _remoteResourceDownloadQueue.IsInQueue(bundleId);
		}

		public bool IsDelayed(TBundleId bundleId)
		{
			return _remoteResourceDownloadQueue.IsDelayed(bundleId);
		}

		public void SwitchDownloadMode(DownloadMode downloadMode)
		{
			_remoteResourceDownloadQueue.SwitchDownloadMode(downloadMode);
		}

		public void CancelDownload(TBundleId bundleId)
		{
			_remoteResourceDownloadQueue.CancelDownload(bundleId);
		}

		public virtual void Run(RemoteResourceBundle<TBundleId, TResource>[] bundles,
								IEnumerable<TBundleId> pendingBundleIds,
								IEnumerable<TBundleId> lockedBundleIds, 
								bool preDownloadNextLocked = false, 
								TBundleId nextUnlockedBundleId = default(TBundleId))
		{
			if (_ran)
			{
				throw new InvalidOperationException("Run should be called only once");
			}

			// The flag is set before any other work, so a Run that throws part way still blocks a
			// second call.
			_ran = true;
			_settings.Initialize();

			_downloadedBundleIds.Clear();
			_emptyBundleIds.Clear();
			_pendingBundleIds.Clear();
			_lockedBundleIds.Clear();

			_bundleRepository.SetBundles(bundles);
			_pendingBundleIds.AddRange(pendingBundleIds);
			_lockedBundleIds.AddRange(lockedBundleIds);

			// With no bundles nothing is initialized or reported, though the pending and locked
			// ids are kept for later calls.
			if (_bundleRepository.IsEmpty)
			{
				return;
			}

			// Initialization moves bundles out of the pending list, so progress is reported only
			// after it.
			InitializeBundles(bundles);

			_progressReporter.SetState(_pendingBundleIds.ToArray(), ProgressState.Pending);
			// Done is set after Pending, so a bundle passed as pending but found fully downloaded
			// ends up reported as Done.
			_progressReporter.SetState(_downloadedBundleIds.ToArray(), ProgressState.Done);

			// The next bundle is pre-queued only when both the setting and the caller ask for it
			// and it is neither downloaded nor empty; it is first made allowed in limited mode,
			// then queued without priority.
			if (_remoteResourceManagerSettings.AutoDownloadNextLockedOnLevelUp && preDownloadNextLocked && !_downloadedBundleIds.Contains(nextUnlockedBundleId) && !_emptyBundleIds.Contains(nextUnlockedBundleId))
			{
				_remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(nextUnlockedBundleId);
				_remoteResourceDownloadQueue.EnqueueNonPriority(nextUnlockedBundleId);
			}
		}

		public virtual void ProcessNewBundles(RemoteResourceBundle<TBundleId, TResource>[] newBundles, IEnumerable<TBundleId> newPendingBundleIds, IEnumerable<TBundleId> newLockedBundleIds)
		{
			// An empty array returns before the id lists are touched, so the pending and locked
			// ids passed with it are not recorded.
			if (newBundles.Length == 0)
			{
				return;
			}

			_bundleRepository.AddBundles(newBundles);
			_pendingBundleIds.AddRange(newPendingBundleIds);
			_lockedBundleIds.AddRange(newLockedBundleIds);

			InitializeBundles(newBundles);
			_progressReporter.SetState(newPendingBundleIds.ToArray(), ProgressState.Pending);
			_progressReporter.SetState(_downloadedBundleIds.ToArray(), ProgressState.Done);
		}

		public int GetSize(TBundleId bundleId)
		{
			// The int sum covers every resource in the bundle, whatever its download state.
			return _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId).Resources.Sum(r => r.Size);
		}

		public bool IsPending(TBundleId bundleId)
		{
			return _pendingBundleIds.Contains(bundleId);
		}

		public virtual bool IsDownloaded(TBundleId bundleId)
		{
			// Both checks are needed: the list says the bundle finished, and the resource check
			// returns false if any resource is not marked downloaded.
			return _downloadedBundleIds.Contains(bundleId) && _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId).Resources.All(r => r.IsDownloaded);
		}

		public bool HasUpdate(TBundleId bundleId)
		{
			// Only bundles in the downloaded list are asked about updates; any other bundle gives
			// false.
			return _downloadedBundleIds.Contains(bundleId) && _remoteResourceBundleUpdater.HasUpdate(_bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId));
		}

		public void Delete(TBundleId bundleId)
		{
			// Remove doubles as the guard: a bundle not in the downloaded list is left untouched.
			if (_downloadedBundleIds.Remove(bundleId))
			{
				foreach (var resource in _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId).Resources)
				{
					_storage.DeleteFile(resource.FileName);
					_settings.Delete(resource);
					// Offset is reset to 0 after the stored file and the settings record are
					// removed, so the in-memory resource matches the deleted state.
					resource.Offset = 0;
				}
				
				// The bundle becomes pending again, so DownloadOrPrioritize can queue it anew.
				_pendingBundleIds.Add(bundleId);
				_progressReporter.SetState(bundleId, ProgressState.Pending);
			}
		}

		public void DownloadOrPrioritize(TBundleId bundleId, bool ensureAllowedInLimitedMode)
		{
			if (ensureAllowedInLimitedMode)
			{
				_remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(bundleId);
			}

			// In restricted mode nothing is queued or reordered, though the limited-mode
			// permission above has already been granted.
			if (_remoteResourceDownloadQueue.DownloadMode == DownloadMode.Restricted)
			{
				return;
			}

			// Order matters: a bundle already queued or delayed is only moved forward; a pending
			// one is queued only if the current mode allows it, and otherwise stays pending.
			if (_remoteResourceDownloadQueue.PrioritizeInQueue(bundleId))
			{
				return;
			}

			if (_remoteResourceDownloadQueue.PioritizeDelayed(bundleId))
			{
				return;
			}

			if (_pendingBundleIds.Contains(bundleId))
			{
				if (_remoteResourceDownloadQueue.CanDownloadInCurrentMode(bundleId))
				{
					_pendingBundleIds.Remove(bundleId);
					_remoteResourceDownloadQueue.Enqueue(bundleId);
				}
				return;
			}

            // Reaching here means the bundle is neither queued, delayed nor pending, for example
            // one already downloaded or empty; with a debugger attached this stops execution,
            // otherwise the call does nothing.
            if (Debugger.IsAttached)
            {
				Debugger.Break();
            }
		}

		public bool Update(TBundleId bundleId)
		{
			// Only downloaded bundles can be updated; removing the id first makes IsDownloaded and
			// HasUpdate report false while the update is fetched.
			if (_downloadedBundleIds.Remove(bundleId))
			{
				var bundle = _bundleRepository.Get<RemoteResourceBundle<TBundleId, TResource>>(bundleId);
				_remoteResourceBundleUpdater.Update(bundle);
				_remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(bundleId);
				// Queued with normal priority, unlike the non-priority pre-download and unlock
				// paths.
				_remoteResourceDownloadQueue.Enqueue(bundleId);
				return true;
			}

			return false;
		}

		public void ProcessNewUnlockedBundles(IEnumerable<TBundleId> newLockedBundleIds, bool preDownloadNextLocked, TBundleId nextUnlockedBundleId = default(TBundleId))
		{
			if (!_ran)
			{
				throw new InvalidOperationException("ProcessNewUnlockedBundles should be called only after Run call");
			}

			// newLockedBundleIds is the full set still locked, so whatever was locked before and
			// is missing from it has just unlocked; for example, locked A, B, C and a new set of C
			// gives A and B.
			var newlyUnlockedIds = _lockedBundleIds.Except(newLockedBundleIds).ToList();

			// pre-download next bundle
			if (_remoteResourceManagerSettings.AutoDownloadNextLockedOnLevelUp && preDownloadNextLocked && 
				!_downloadedBundleIds.Contains(nextUnlockedBundleId) && !_emptyBundleIds.Contains(nextUnlockedBundleId) && 
				!_remoteResourceDownloadQueue.IsDownloading(nextUnlockedBundleId) && !_remoteResourceDownloadQueue.IsInQueue(nextUnlockedBundleId))
			{
				// Unlike Run, this also skips a bundle already downloading or queued, and the next
				// bundle is then queued through the same loop as the unlocked ones.
				newlyUnlockedIds.Add(nextUnlockedBundleId);
				_remoteResourceDownloadQueue.EnsureAllowedInLimitedMode(nextUnlockedBundleId);
			}

			foreach (var bundleId in newlyUnlockedIds)
			{
				// Each unlocked id leaves the locked list; only those not yet downloaded are
				// queued, without priority.
				_lockedBundleIds.Remove(bundleId);
				if (!_downloadedBundleIds.Contains(bundleId))
				{
					_remoteResourceDownloadQueue.EnqueueNonPriority(bundleId);
				}
			}
		}

		#region Events

		protected virtual void OnRemoteResourceDownloaded(TBundleId bundleId)
		{
			// Only the downloaded list changes here; this handler reports no progress.
			_downloadedBundleIds.Add(bundleId);
		}

		protected virtual void OnRemoteResourceDownloadCanceled(TBundleId bundleId)
		{
			// Canceled and failed downloads both return the bundle to pending and report it as
			// such, so it can be queued again later.
			_pendingBundleIds.Add(bundleId);
			_progressReporter.SetState(bundleId, ProgressState.Pending);
		}

		protected virtual void OnRemoteResourceDownloadFailed(TBundleId bundleId, RemoteResourceException error)
		{
			_pendingBundleIds.Add(bundleId);
			_progressReporter.SetState(bundleId, ProgressState.Pending);
		}

		/// <summary>
		/// Empty hook that derived managers can override.
		/// </summary>
		protected virtual void OnRemoteResourceDownloadStarting(TBundleId bundleId)
		{
		}

		#endregion

		private void InitializeBundles(IEnumerable<RemoteResourceBundle<TBundleId, TResource>> bundles)
		{
			foreach (var bundle in bundles)
			{
				// The initializer runs before classification, so its effect on Resources decides
				// which list the bundle joins.
				_remoteResourceBundleInitializer.InitializeBundle(bundle);

				// The count check comes first because All is true on an empty list, which would
				// otherwise file an empty bundle as downloaded; a bundle with any resource not yet
				// downloaded keeps its current list entries.
				if (bundle.Resources.Count == 0)
				{
					_pendingBundleIds.Remove(bundle.Id);
					_emptyBundleIds.Add(bundle.Id);
				}
				else if (bundle.Resources.All(p => p.IsDownloaded))
				{
					_downloadedBundleIds.Add(bundle.Id);
					_pendingBundleIds.Remove(bundle.Id);
				}
			}
		}
	}
}
