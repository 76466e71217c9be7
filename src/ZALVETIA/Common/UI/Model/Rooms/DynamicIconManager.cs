/*
 * Downloads images for dynamic lobby icons, with at most six downloads running at once. QueueIcon
 * cancels and drops any earlier entry for the same icon, then adds a new entry unless the slot id
 * is zero. Queue runs a single loop that takes a semaphore permit and starts LoadImage on the
 * newest entry not yet in progress. LoadImage fetches a big or regular image, hands it to the icon
 * unless the entry was cancelled, then removes the entry and returns the permit. The list, the
 * loop flag and the semaphore are shared by all three methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZALVETIA.Common.UI.UserInterface.Lobby;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.GameIconFactory.Common;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.Model.Rooms
{
    public class DynamicIconManager
    {
        private readonly IconImageProvider _iconImageProvider;
        /// <summary>
        /// Six permits cap the number of concurrent downloads; LoadImage returns its permit on the
        /// cancelled path and also after the normal or failed path.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(6, 6);
        private List<DownloadData> _queue = new List<DownloadData>();
        /// <summary>
        /// Keeps a second Queue call from starting another loop while one is already running.
        /// </summary>
        private bool _loopOn;

        public DynamicIconManager(IconImageProvider iconImageProvider)
        {
            _iconImageProvider = iconImageProvider;
        }

        public void QueueIcon(IDynamicIcon icon)
        {
            // QueueIcon removes an icon's earlier entry before adding a new one, so each icon has
            // at most one entry and SingleOrDefault finds just that one.
            var data = _queue.SingleOrDefault(x => x.Icon == icon);
            if (data != null)
            {
                // Cancelling lets a LoadImage that is already running discard its result instead
                // of setting an outdated image.
                data.TokenSource.Cancel();
                _queue.Remove(data);
            }

            // A zero slot id queues nothing, so it only cancels the icon's earlier pending load.
            if (icon.SlotId == 0)
            {
                return;
            }

            var download = new DownloadData(icon.SlotId, icon);
            _queue.Add(download);
            Queue();
        }

        private async void Queue()
        {
            if (_loopOn)
            {
                return;
            }

            _loopOn = true;
            // Entries added while the loop waits are picked up on the next pass; the loop ends
            // once every entry is in progress.
            while (_queue.Any(x => !x.InProgress))
            {
                await _semaphore.WaitAsync();
                // The newest waiting entry starts first. With A, B and C queued, C is started
                // before B, and B before A.
                var data = _queue.LastOrDefault(x => !x.InProgress);
                if (data == null)
                {
                    // Entries can be removed while this loop waits for a permit. Skipping here
                    // hands the permit back first.
                    _semaphore.Release();
                    continue;
                }
                data.InProgress = true;
                // LoadImage is not awaited, so the loop goes straight on to wait for the next
                // permit.
                LoadImage(data);
            }

            // Cleared so the next QueueIcon call can start a new loop.
            _loopOn = false;
        }

        private async void LoadImage(DownloadData data)
        {
            AbstractNode node = null;
            try
            {
                if (data.Icon.IsFeatured)
                {
                    node = await _iconImageProvider.GetBigIconImageAsync(data.SlotId, data.TokenSource.Token);
                }
                else
                {
                    node = await _iconImageProvider.GetIconImageAsync(data.SlotId, data.TokenSource.Token);
                }

                // Checked again after the await, because a request cancelled late can still return
                // a node, which must be disposed and not shown.
                if (data.TokenSource.IsCancellationRequested)
                {
                    node?.Dispose();
                    _semaphore.Release();
                    return;
                }

                if (node != null)
                {
                    data.Icon.SetIcon(node);
                }
            }
            catch
            {
                // If the download or SetIcon throws, any node already obtained is disposed, and
                // the entry is still removed and the permit released below.
                node?.Dispose();
            }

            _queue.Remove(data);
            _semaphore.Release();
        }

        /// <summary>
        /// One queued download: the slot to fetch, the icon to update, and the token that QueueIcon
        /// cancels when it replaces the entry.
        /// </summary>
        internal class DownloadData
        {
            public DownloadData(int slotId, IDynamicIcon icon)
            {
                SlotId = slotId;
                Icon = icon;
                TokenSource = new CancellationTokenSource();
            }

            /// <summary>
            /// Set before LoadImage starts, so the loop never starts the same entry twice.
            /// </summary>
            public bool InProgress { get; set; }

            public int SlotId { get; }

            public IDynamicIcon Icon { get; }

            public CancellationTokenSource TokenSource { get; }
        }
    }
}
