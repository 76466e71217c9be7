/*
 * Tracks one Progress record per bundle id and raises events when they change. SetState changes
 * states in bulk and raises a single ProgressStateChanged event carrying only the ids that
 * actually changed. SetActiveProgress picks the bundle that Report reads; DownloadWorker calls
 * Report as bytes arrive. Records are created lazily under _statesSync through GetState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;

namespace RemoteResources
{
    public class ProgressReporter<TBundleId> : IProgressReporter
    {
        private readonly Dictionary<TBundleId, Progress<TBundleId>> _states = new Dictionary<TBundleId, Progress<TBundleId>>();
        private readonly object _statesSync = new object();
        
        /// <summary>
        /// The events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event Action<TBundleId, float> ProgressChanged = (a, b) => { };
        public event Action<TBundleId[], ProgressState> ProgressStateChanged = (a, b) => { };
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ProgressReporter<TBundleId>));

        /// <summary>
        /// The bundle whose progress Report publishes, or null when none is active.
        /// </summary>
        private IDownloadableBundle<TBundleId> _bundle;

        public void SetState(TBundleId id, ProgressState progressState)
        {
            SetState(new[] { id }, progressState);
        }

        public void SetState(IEnumerable<TBundleId> ids, ProgressState progressState)
        {
            var changedIds = GetChangedIds(ids, s =>
            {
                if (s.ProgressState != progressState)
                {
                    Log.Debug($"{s.Id} -> {progressState}");
                    s.ProgressState = progressState;
                    // Going back to Pending also clears the value, so a re-queued bundle starts at
                    // 0.
                    if (progressState == ProgressState.Pending)
                        s.Value = 0;
                    return true;
                }

                return false;
            });

            // When no id changed, no event is raised at all.
            if (changedIds.Length > 0)
                ProgressStateChanged(changedIds, progressState);
        }

        public void SetActiveProgress(IDownloadableBundle<TBundleId> bundle)
        {
            _bundle = bundle;
            if (bundle != null)
                SetState(bundle.Id, ProgressState.Progress);
        }

        public void Report()
        {
            // Reads the field into a local once, so a concurrent SetActiveProgress(null) cannot
            // null the bundle between the check and its use.
            var bundle = _bundle;
            if(bundle == null) return;
            GetState(bundle.Id).Value = bundle.Progress;
            ProgressChanged(bundle.Id, bundle.Progress);
        }

        public Progress<TBundleId>[] GetStates()
        {
            lock (_statesSync)
                return _states.Values.ToArray();
        }

        /// <summary>
        /// Lookup and creation under a lock, so concurrent first calls produce one entry per
        /// id.
        /// </summary>
        public Progress<TBundleId> GetState(TBundleId id)
        {
            Progress<TBundleId> result;
            lock (_statesSync)
            {
                if (!_states.TryGetValue(id, out result))
                {
                    _states[id] = result = new Progress<TBundleId>
                    {
                        Id = id
                    };
                }
            }

            return result;
        }

        /// <summary>
        /// ToArray forces the query to run here, which is where changeFunc changes the records.
        /// Each id is visited exactly once, in input order.
        /// </summary>
        private TBundleId[] GetChangedIds(IEnumerable<TBundleId> ids, Func<Progress<TBundleId>, bool> changeFunc)
        {
            return ids
                .Select(id => new { Id = id, State = GetState(id) })
                .Where(t => changeFunc(t.State))
                .Select(t => t.Id)
                .ToArray();
        }
    }
}
