using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace RemoteResources
{
    /// <summary>
    /// Creates downloads queue that allows to enqueue, prioritize, delay and cancel downloads.
    /// </summary>
    public class RemoteResourceDownloadQueue<TBundleId, TResource> : IDisposable
        where TBundleId : IEquatable<TBundleId>
        where TResource : RemoteResource<TBundleId>, IDownloadable<TBundleId>, ICanClone<TResource>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteResourceDownloadQueue");

        private readonly RemoteResourceDownloadQueueSettings _queueSettings;
        private readonly RemoteResourceDownloader<TBundleId, TResource> _downloader;
        private readonly ProgressReporter<TBundleId> _progressReporter;
        private readonly TaskRepeater _taskRepeater;

        private CancellationTokenSource _delayCts;
        private readonly PriorityQueue<Prioritizable<TBundleId>> _downloadQueue;
        private readonly List<Prioritizable<TBundleId>> _delayedItems;
        private readonly List<TBundleId> _allowedInLimitedModeBundleIds;
        private DownloadMode _downloadMode = DownloadMode.Unlimited;
        private int _maxPriority;
        private int _minPriority;

        /// <summary>
        /// Occurs when starting download of actual bundle.
        /// </summary>
        public event Action<TBundleId> DownloadStarting = _ => { };

        /// <summary>
        /// Occurs after finishing download of actual bundle.
        /// </summary>
        public event Action<TBundleId> Downloaded = _ => { };

        /// <summary>
        /// Occurs after callind <see cref="CancelDownload"/>.
        /// </summary>
        public event Action<TBundleId> DownloadCanceled = _ => { };

        /// <summary>
        /// Occurs after successful switching to restricted mode or one of events
        /// (<see cref="RemoteResourceDownloadQueueSettings.CancelDownloadsInRestrictedMode"/>,
        /// <see cref="RemoteResourceDownloadQueueSettings.CancelDownloadsInLimitedMode"/> or
        /// <see cref="RemoteResourceDownloadQueueSettings.CancelActiveDownloadInLimitedMode"/>) was triggered.
        /// </summary>
        public event Action<TBundleId> RestrictedModeEntered = _ => { };

        /// <summary>
        /// Occurs after failing download with reason of <see cref="RemoteResourceException"/>.
        /// If <see cref="RemoteResourceDownloadQueueSettings.FailDownloadOnError"/> is true and
        /// <see cref="DownloadMode"/> is not <see cref="RemoteResources.DownloadMode.Restricted"/>.
        /// </summary>
        public event Action<TBundleId, RemoteResourceException> DownloadFailed = (_, __) => { };

        /// <summary>
        /// Initializes new instance of <see cref="RemoteResourceDownloadQueue{TBundleId, TResource}"/> class.
        /// </summary>
        /// <param name="queueSettings">Settings for download queue, <see cref="RemoteResourceDownloadQueueSettings"/>.</param>
        /// <param name="downloader">Remote resources downloader that is used the queue.</param>
        /// <param name="progressReporter">Progress reporter that is used the queue.</param>
        /// <param name="threadWithContext">Object with context to be used as download thread.</param>
        public RemoteResourceDownloadQueue(
            RemoteResourceDownloadQueueSettings queueSettings,
            RemoteResourceDownloader<TBundleId, TResource> downloader,
            ProgressReporter<TBundleId> progressReporter,
            ThreadWithContext threadWithContext)
        {
            _queueSettings = queueSettings;
            _downloader = downloader;
            _progressReporter = progressReporter;
            _taskRepeater = new TaskRepeater(DownloadResources, threadWithContext);
            // Ascending comparison on Priority; the queue is assumed to dequeue the item with the
            // greatest value first, so later Enqueue calls (higher _maxPriority) win and
            // EnqueueNonPriority items (ever lower _minPriority) go last.
            _downloadQueue = new PriorityQueue<Prioritizable<TBundleId>>((a, b) => a.Priority.CompareTo(b.Priority));
            _delayedItems = new List<Prioritizable<TBundleId>>();
            _allowedInLimitedModeBundleIds = new List<TBundleId>();
        }

        /// <summary>
        /// Disposes <see cref="RemoteResourceDownloadQueue{TBundleId, TResource}"/> instanace.
        /// Making this instance unusable.
        /// </summary>
        public void Dispose()
        {
            // Stop puts the repeater to sleep and cancels the active download without a forced
            // cancel, then any error back-off delay is cut short before the repeater itself is
            // disposed.
            Stop();
            CancelDelay();
            _taskRepeater.Dispose();
        }

        /// <summary>
        /// Gets identifier of bundles, currently queued and waiting for download, not the actual bundles.
        /// </summary>
        public IEnumerable<TBundleId> Items => _downloadQueue.Select(i => i.Id);

        /// <summary>
        /// Gets the mode that queue currently is running in.
        /// </summary>
        public DownloadMode DownloadMode => _downloadMode;

        /// <summary>
        /// Determines whether specified bundle is delayed.
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if <paramref name="bundleId"/> is delayed, otherwise <c>false</c>.</returns>
        public bool IsDelayed(TBundleId bundleId) => _delayedItems.Any(i => i.Id.Equals(bundleId));

        /// <summary>
        /// Determines whether specified bundle is being actually the downloaded.
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if <paramref name="bundleId"/> is being the actually downloaded, otherwise <c>false</c>.</returns>
        public bool IsDownloading(TBundleId bundleId) => _downloader.IsActiveDownload(bundleId);

        /// <summary>
        /// Determines whether specified bundle is in queue and waiting for download.
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if <paramref name="bundleId"/> is in queue and waiting for download, otherwise <c>false</c>.</returns>
        public bool IsInQueue(TBundleId bundleId) => _downloadQueue.Any(i => i.Id.Equals(bundleId));

        private void Start()
        {
            Log.Debug("Start");

            if (_downloadQueue.Count > 0)
            {
                _taskRepeater.WakeUp();
            }
        }

        private void Stop()
        {
            Log.Debug("Stop");

            _taskRepeater.Sleep();
            _downloader.Cancel(false);
        }

        /// <summary>
        /// Enqueues a specified bundle for high priority download (to the end of high priority queue).
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        public void Enqueue(TBundleId bundleId)
        {
            // Post-increment: the first high priority item gets 0, the next 1, and so on, so among
            // high priority items the newest is downloaded first. Both counters start at 0, so the
            // first low priority item also gets 0 and ties with it.
            var priority = _maxPriority++;

            Log.Debug(string.Format(
                "Bundle[Id = {0}, Priority = {1}] enqueuing",
                bundleId,
                priority));

            _downloadQueue.Enqueue(new Prioritizable<TBundleId>
            {
                Id = bundleId,
                Priority = priority,
            });

            _progressReporter.SetState(bundleId, ProgressState.Progress);

            // Enqueuing a bundle other than the one in progress interrupts the active download so
            // the repeater picks the new highest priority item next; the interrupted bundle is put
            // back into the queue by DownloadResources when its result is neither success nor
            // forced cancel.
            if (!_downloader.IsActiveDownload(bundleId))
            {
                // ensure download priorities
                _downloader.Cancel(false);
            }

            Start();
        }

        /// <summary>
        /// Enqueues a specified bundle for low priority download (to the end of low priority queue).
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        public void EnqueueNonPriority(TBundleId bundleId)
        {
            // Post-decrement: low priority items get 0, -1, -2, ... so each one sorts below every
            // earlier item, and they are downloaded in the order they were added.
            var priority = _minPriority--;

            Log.Debug(string.Format(
               "Bundle[Id = {0}, Priority = {1}] enqueuing non priority",
               bundleId,
               priority));

            var item = new Prioritizable<TBundleId>
            {
                Id = bundleId,
                Priority = priority,
            };

            // In unlimited mode, or for bundles already in the allowed list, the bundle is queued
            // directly; every other low priority bundle is delayed or canceled here, and Start
            // still runs.
            if (_downloadMode == DownloadMode.Unlimited || _allowedInLimitedModeBundleIds.Contains(bundleId))
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] enqueuing as allowed in current mode",
                    bundleId,
                    priority));

                _downloadQueue.Enqueue(item);

                _progressReporter.SetState(bundleId, ProgressState.Progress);
            }
            else
            {
                DelayOrCancel(item);
            }

            Start();
        }

        /// <summary>
        /// Raises priority in queue of specified bundle, currently queued and waiting for download, not the actual bundle.
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if specified bundle is in queue, otherwise <c>false</c>.</returns>
        public bool PrioritizeInQueue(TBundleId bundleId)
        {
            if (_downloader.IsActiveDownload(bundleId))
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] already active download, no need to prioritize in queue",
                    bundleId));

                return true;
            }

            Log.Debug(string.Format(
                "Bundle[Id = {0}] removing from queue",
                bundleId));

            // Re-enqueueing gives the bundle a fresh _maxPriority value, which places it above
            // everything currently queued.
            var item = _downloadQueue.Remove(g => g.Id.Equals(bundleId));
            if (item != null)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] removed from queue",
                    item.Id,
                    item.Priority));

                Enqueue(item.Id);

                return true;
            }
            else
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] not in queue",
                    bundleId));

                return false;
            }
        }

        /// <summary>
        /// Raises priority of specified bundle in delayed list of queue.
        /// <para>
        /// If <see cref="DownloadMode"/> is <see cref="RemoteResources.DownloadMode.Limited"/>,
        /// is recommendet to ensure that bundle is allowed in this mode - <see cref="EnsureAllowedInLimitedMode(TBundleId)"/>.
        /// </para>
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if specified bundle is in delayed list, otherwise <c>false</c>.</returns>
        public bool PioritizeDelayed(TBundleId bundleId)
        {
            Log.Debug(string.Format("Bundle[Id = {0}] prioritizing delayed", bundleId));

            var item = _delayedItems.Find(i => i.Id.Equals(bundleId));
            if (item != null)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] found in delayed items",
                    item.Id,
                    item.Priority));

                // A delayed bundle that still may not run in limited mode stays delayed, yet the
                // method returns true because the bundle was found.
                if (CanDownloadInCurrentMode(bundleId))
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] removed from delayed items",
                        item.Id,
                        item.Priority));

                    _delayedItems.Remove(item);

                    Enqueue(bundleId);
                }
                else
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] not allowed in current mode, no action",
                        item.Id,
                        item.Priority));
                }

                return true;
            }
            else
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] not found in delayed items",
                    bundleId));

                return false;
            }
        }

        /// <summary>
        /// Determine is specified bundle can be downloaded in current mode (<see cref="DownloadMode"/>).
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        /// <returns>Value <c>true</c> if specified bundle can be downloaded in current mode, otherwise <c>false</c>.</returns>
        public bool CanDownloadInCurrentMode(TBundleId bundleId) =>
            _downloadMode != DownloadMode.Limited ||
            _allowedInLimitedModeBundleIds.Contains(bundleId);

        /// <summary>
        /// Ensures that bundle identified by specified bundle ID at this time allowed be downloaded in <see cref="DownloadMode.Limited"/>.
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        public void EnsureAllowedInLimitedMode(TBundleId bundleId)
        {
            if (!_allowedInLimitedModeBundleIds.Contains(bundleId))
            {
                _allowedInLimitedModeBundleIds.Add(bundleId);
            }
        }

        /// <summary>
        /// Switches queue to provided download mode.
        /// </summary>
        /// <param name="downloadMode">New download mode, <see cref="DownloadMode"/>.</param>
        public void SwitchDownloadMode(DownloadMode downloadMode)
        {
            // Switching to the current mode returns early, so the pending error delay is not
            // canceled in that case.
            Log.Debug(string.Format("Switching download mode {0} -> {1}", _downloadMode, downloadMode));

            if (_downloadMode == downloadMode)
            {
                Log.Debug("Download modes are same, ignoring.");
                return;
            }

            var previousMode = _downloadMode;
            _downloadMode = downloadMode;

            if (downloadMode == DownloadMode.Unlimited)
            {
                OnSwitchedToUnlimitedMode();
            }
            else if (downloadMode == DownloadMode.Limited)
            {
                // Switching to limited mode from restricted only releases allowed delayed items;
                // switching from unlimited removes disallowed ones.
                if (previousMode == DownloadMode.Restricted)
                {
                    OnSwitchedFromRestrictedToLimitedMode();
                }
                else if (previousMode == DownloadMode.Unlimited)
                {
                    OnSwitchedFromUnlimitedToLimitedMode();
                }
            }
            else if (downloadMode == DownloadMode.Restricted)
            {
                OnSwitchedToRestrictedMode();
            }

            // Cutting the error back-off short lets the repeater react to the new mode at once
            // instead of waiting out TimeoutAfterError.
            CancelDelay();
        }

        /// <summary>
        /// Cancel downloading for bundle by <paramref name="bundleId"/> which may be by following conditions:
        /// <para><1> In actual download</1></para>
        /// <para><2> Queued</2></para>
        /// </summary>
        /// <param name="bundleId">Identifier of bundle, <see cref="Items"/>.</param>
        public void CancelDownload(TBundleId bundleId)
        {
            if (_downloader.IsActiveDownload(bundleId))
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] cancelling active download job",
                    bundleId));

                // A forced cancel makes the download result IsForciblyCanceled, so
                // DownloadResources raises DownloadCanceled and does not put the bundle back in
                // the queue.
                _downloader.Cancel(true);

                Start();
            }
            else
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] removing from download queue",
                    bundleId));

                var item = _downloadQueue.Remove(g => g.Id.Equals(bundleId));

                if (item != null)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}] removed from download queue",
                        bundleId));

                    DownloadCanceled(item.Id);
                }
                else
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}] not in queue",
                        bundleId));
                }
            }
        }

        #region DOWNLOAD

        /// <summary>
        /// One pass of the repeater: at most one bundle is downloaded per call, and the mode is
        /// checked both before and after the await because it may change while the download runs.
        /// </summary>
        private async Task DownloadResources()
        {
            // check mode
            if (CheckRestrictedModeOrSleeping())
            {
                return;
            }

            // get highest priority item and try to download
            Prioritizable<TBundleId> item;
            if (!_downloadQueue.TryDequeue(out item))
            {
                Log.Debug("Download queue is empty. Going to sleep.");

                _taskRepeater.Sleep();

                return;
            }

            Log.Debug(string.Format(
                "Bundle[Id = {0}, Priority = {1}] dequeued",
                item.Id,
                item.Priority));

            if (!CanDownloadInCurrentMode(item.Id))
            {
                DelayOrCancel(item);

                return;
            }

            DownloadStarting(item.Id);

            // Awaiting the download runs on the repeater's thread context, while the public
            // methods may run in between and change the queue or the mode.
            DownloadResult downloadResult = await _downloader.Download(item.Id);

            if (downloadResult.IsSuccess)
            {
                // A successful download uses up its limited mode permission; to download the same
                // bundle again in limited mode, EnsureAllowedInLimitedMode must be called again.
                _allowedInLimitedModeBundleIds.Remove(item.Id);

                _progressReporter.SetState(item.Id, ProgressState.Done);

                // done
                Downloaded(item.Id);
            }
            else if (downloadResult.IsForciblyCanceled)
            {
                DownloadCanceled(item.Id);
            }
            else
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] enqueuing",
                    item.Id,
                    item.Priority));

                // Failed or non-forcibly canceled downloads go back with their old priority; with
                // FailDownloadOnError they are taken out again below, otherwise they are retried
                // after the delay.
                _downloadQueue.Enqueue(item);
            }

            // check mode
            if (CheckRestrictedModeOrSleeping())
            {
                return;
            }

            // check error and throw or sleep
            if (_downloadMode != DownloadMode.Restricted && downloadResult.Error != null)
            {
                if (_queueSettings.FailDownloadOnError)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] removing from download queue",
                        item.Id,
                        item.Priority));

                    // Removal can fail if the item was already moved, for example by a mode switch
                    // during the download, hence only a warning.
                    if (!_downloadQueue.Remove(item))
                    {
                        Log.Warn(string.Format(
                            "Bundle[Id = {0}, Priority = {1}] not in queue",
                            item.Id,
                            item.Priority));
                    }

                    if (downloadResult.IsCanceled)
                    {
                        Log.Debug(string.Format(
                            "Bundle[Id = {0}, Priority = {1}] cancelling",
                            item.Id,
                            item.Priority));

                        DownloadCanceled(item.Id);
                    }
                    else
                    {
                        Log.Debug(string.Format(
                            "Bundle[Id = {0}, Priority = {1}] download failed",
                            item.Id,
                            item.Priority),
                            downloadResult.Error);

                        // Errors that are not RemoteResourceException are wrapped so
                        // DownloadFailed subscribers always receive that type, with the original
                        // error kept as the inner exception.
                        var exception = downloadResult.Error as RemoteResourceException ?? new RemoteResourceException("Download failed", downloadResult.Error);

                        DownloadFailed(item.Id, exception);
                    }
                }
                else
                {
                    // Without FailDownloadOnError the error leads to a pause of TimeoutAfterError
                    // milliseconds (15000 by default) before the next pass retries; CancelDelay
                    // ends the pause early.
                    await SafeDelay(_queueSettings.TimeoutAfterError);
                }
            }
        }

        #endregion

        #region SWITCH MODE

        private void OnSwitchedToRestrictedMode()
        {
            var tempQueue = _downloadQueue.ToList();
            _downloadQueue.Clear();

            RemoteResourceBundle<TBundleId, TResource> activeBundle = _downloader.ActiveDownload;

            if (activeBundle != null)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}] cancelling active download job",
                    activeBundle.Id));

                _downloader.Cancel(false);

                // The interrupted active bundle is re-added above every queued item so it is
                // resumed first when it leaves the delayed list.
                tempQueue.Add(new Prioritizable<TBundleId> { Id = activeBundle.Id, Priority = _maxPriority++ });

                // not cancel because this cancaling is temporary
            }

            if (_queueSettings.CancelDownloadsInRestrictedMode)
            {
                Log.Debug("Cancelling downloads in restricted mode");

                // Delayed items are canceled as well, so restricted mode leaves neither queued nor
                // delayed bundles.
                tempQueue.AddRange(_delayedItems);

                _delayedItems.Clear();

                foreach (var item in tempQueue)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] cancelling",
                        item.Id,
                        item.Priority));

                    DownloadCanceled(item.Id);
                }
            }
            else
            {
                Log.Debug("Delaying downloads in restricted mode");

                foreach (Prioritizable<TBundleId> item in tempQueue)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] adding to delayed items",
                        item.Id,
                        item.Priority));

                    _delayedItems.Add(item);
                }

                _progressReporter.SetState(tempQueue.Select(i => i.Id), ProgressState.Delayed);
            }

            // RestrictedModeEntered is raised only when an active download was interrupted, and
            // only after all the other items were canceled or delayed.
            if (activeBundle != null)
            {
                RestrictedModeEntered(activeBundle.Id);
            }
        }

        private void OnSwitchedFromRestrictedToLimitedMode()
        {
            List<Prioritizable<TBundleId>> downloadsFoEnqueue = _delayedItems.Where(i => _allowedInLimitedModeBundleIds.Contains(i.Id)).ToList();
            if (downloadsFoEnqueue.Count == 0)
            {
                return;
            }

            foreach (Prioritizable<TBundleId> item in downloadsFoEnqueue)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] removing from delayed items",
                    item.Id,
                    item.Priority));

                _delayedItems.Remove(item);

                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] enqueuing",
                    item.Id,
                    item.Priority));

                _downloadQueue.Enqueue(item);
            }

            _progressReporter.SetState(downloadsFoEnqueue.Select(i => i.Id), ProgressState.Progress);

            Start();
        }

        private void OnSwitchedFromUnlimitedToLimitedMode()
        {
            var tempQueue = default(List<Prioritizable<TBundleId>>);
            RemoteResourceBundle<TBundleId, TResource> activeBundle;

            if (_queueSettings.CancelDownloadsInLimitedMode)
            {
                Log.Debug("Cancelling downloads in limited mode");

                // remove all (not obly disallowed) from queue
                tempQueue = _downloadQueue.ToList();
                _downloadQueue.Clear();
            }
            else
            {
                Log.Debug("Delaying downloads in limited mode");

                // remove only disallowed from queue
                tempQueue = _downloadQueue.Where(i => !_allowedInLimitedModeBundleIds.Contains(i.Id)).ToList();

                foreach (Prioritizable<TBundleId> item in tempQueue)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] removing from download queue",
                        item.Id,
                        item.Priority));

                    _downloadQueue.Remove(item);
                }
            }

            // The active download is checked separately because it has already left the queue.
            activeBundle = _downloader.ActiveDownload;

            if (activeBundle != null)
            {
                // CancelActiveDownloadInLimitedMode spares allowed bundles; the Compat setting
                // interrupts the active bundle even if it was allowed and withdraws its permission
                // so it stays delayed.
                if (_queueSettings.CancelActiveDownloadInLimitedMode &&
                    !_allowedInLimitedModeBundleIds.Contains(activeBundle.Id))
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}] cancelling active download job",
                        activeBundle.Id));

                    _downloader.Cancel(false);

                    tempQueue.Add(new Prioritizable<TBundleId> { Id = activeBundle.Id, Priority = _maxPriority++ });

                    // not cancel because this cancaling is temporary
                }
                else if (_queueSettings.CancelActiveDownloadInLimitedModeCompat)
                {
                    // ensure not in allowed (bundle may be in allowed list)
                    _allowedInLimitedModeBundleIds.Remove(activeBundle.Id);

                    Log.Debug(string.Format(
                        "Bundle[Id = {0}] cancelling active download job and removing from allowed in limited mode",
                        activeBundle.Id));

                    _downloader.Cancel(false);

                    tempQueue.Add(new Prioritizable<TBundleId> { Id = activeBundle.Id, Priority = _maxPriority++ });

                    // not cancel because this cancaling is temporary
                }
            }

            // Nothing was removed and no active download was interrupted, so existing delayed
            // items stay untouched even in cancel mode.
            if (tempQueue.Count == 0)
            {
                return;
            }

            if (_queueSettings.CancelDownloadsInLimitedMode)
            {
                tempQueue.AddRange(_delayedItems);

                _delayedItems.Clear();

                foreach (var item in tempQueue)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] cancelling",
                        item.Id,
                        item.Priority));

                    DownloadCanceled(item.Id);
                }
            }
            else
            {
                foreach (Prioritizable<TBundleId> item in tempQueue)
                {
                    Log.Debug(string.Format(
                        "Bundle[Id = {0}, Priority = {1}] adding to delayed items",
                        item.Id,
                        item.Priority));

                    _delayedItems.Add(item);
                }

                _progressReporter.SetState(tempQueue.Select(i => i.Id), ProgressState.Delayed);
            }
        }

        private void OnSwitchedToUnlimitedMode()
        {
            // The list is copied and cleared first so the loop below adds each delayed item to the
            // queue once, keeping the priority it already had.
            Prioritizable<TBundleId>[] tempDelayed = _delayedItems.ToArray();
            _delayedItems.Clear();

            if (tempDelayed.Length == 0)
            {
                return;
            }

            foreach (Prioritizable<TBundleId> item in tempDelayed)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] enqueuing",
                    item.Id,
                    item.Priority));

                _downloadQueue.Enqueue(item);
            }

            _progressReporter.SetState(tempDelayed.Select(i => i.Id), ProgressState.Progress);

            Start();
        }
        #endregion

        private void DelayOrCancel(Prioritizable<TBundleId> item)
        {
            // CancelDownloadsInLimitedMode is consulted even when the item is blocked for another
            // reason, so it chooses between cancel and delay for every disallowed item.
            if (_queueSettings.CancelDownloadsInLimitedMode)
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] cancelling download as not allowed in limited mode",
                    item.Id,
                    item.Priority));

                DownloadCanceled(item.Id);
            }
            else
            {
                Log.Debug(string.Format(
                    "Bundle[Id = {0}, Priority = {1}] adding to delayed items",
                    item.Id,
                    item.Priority));

                _delayedItems.Add(item);

                _progressReporter.SetState(item.Id, ProgressState.Delayed);
            }
        }

        // switch mode and go to sleep if mode doesn't allow to continuw downloading
        // this is useful when mode changed while repeater is awake
        private bool CheckRestrictedModeOrSleeping()
        {
            // A sleeping repeater is handled like restricted mode: queued items and the active
            // download are moved out through OnSwitchedToRestrictedMode even though _downloadMode
            // itself is unchanged.
            if (_downloadMode == DownloadMode.Restricted || _taskRepeater.IsSleeping)
            {
                Log.Debug("Triggering switch to restricted mode and going to sleep");

                OnSwitchedToRestrictedMode();
                _taskRepeater.Sleep();

                return true;
            }

            return false;
        }

        private async Task SafeDelay(int millisecondDelay)
        {
            Log.Debug(string.Format("Delaying download process after error for {0}ms", millisecondDelay));

            try
            {
                // Only one delay is expected to run at a time; the field is cleared in finally, so
                // CancelDelay after the delay ends does nothing.
                _delayCts = new CancellationTokenSource();

                await Task.Delay(millisecondDelay, _delayCts.Token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                _delayCts = null;
            }
        }

        private void CancelDelay()
        {
            Log.Debug("Cancelling download process delay after error");

            if (_delayCts != null)
            {
                _delayCts.Cancel();
                _delayCts = null;
            }
        }
    }
}
