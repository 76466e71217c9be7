/*
 * Keeps the current and previous sets of rectangular stacks, shifting the current set into the
 * previous one on each update while the controller is active. Updates finish synchronously.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.CommonInterfaces;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    public class RectLockItLinkStateController : IStateController<RectLockItLinkStackItem>
    {
        private readonly List<RectLockItLinkStackItem> _currentSet = new List<RectLockItLinkStackItem>();
        private readonly List<RectLockItLinkStackItem> _previousSet = new List<RectLockItLinkStackItem>();

        public bool IsActive { get; set; }
        /// <summary>
        /// Both properties return the live lists, so readers see later updates.
        /// </summary>
        public IList<RectLockItLinkStackItem> CurrentSet => _currentSet;
        public IList<RectLockItLinkStackItem> PreviousSet => _previousSet;

        public Task UpdateAsync(IList<RectLockItLinkStackItem> items, CancellationToken token)
        {
            // While inactive, both sets stay as they are.
            if (!IsActive)
            {
                return Task.CompletedTask;
            }

            // The previous set is refilled from the current one before the current one is cleared,
            // so only one step of history is kept.
            _previousSet.Clear();
            _previousSet.AddRange(_currentSet);

            _currentSet.Clear();
            _currentSet.AddRange(items);

            return Task.CompletedTask;
        }

        public void Reset()
        {
            _previousSet.Clear();
            _currentSet.Clear();
        }
    }
}
