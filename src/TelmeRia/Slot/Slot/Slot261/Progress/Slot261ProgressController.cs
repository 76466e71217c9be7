/*
 * Keeps the last shown data for two progress meters, current and global, each fed by its own data
 * provider and shown through its own controller. UpdateProgress sets both meters at once.
 * UpdateProgressAsync animates the current meter and, only when its data is flagged IsNew,
 * animates the global meter in the middle of that sequence. Each provider receives the value last
 * stored here and compares it with the new value to decide IsNew. Stored data is replaced only
 * after the matching update finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261ProgressController
    {
        /// <summary>
        /// Both fields are null until the first update, and GetProgressValue reads null as 0.
        /// </summary>
        private Slot261ProgressData _currentProgress;
        private Slot261ProgressData _globalProgress;

        private readonly Slot261CurrentProgressController _currentProgressController;
        private readonly Slot261GlobalProgressController _globalProgressController;
        private readonly Slot261ProgressDataProvider _currentProgressDataProvider;
        private readonly Slot261ProgressDataProvider _globalProgressDataProvider;

        public Slot261ProgressController(Slot261CurrentProgressController currentProgressController,
            Slot261GlobalProgressController globalProgressController,
            Slot261ProgressDataProvider currentProgressDataProvider,
            Slot261ProgressDataProvider globalProgressDataProvider)
        {
            _currentProgressController = currentProgressController;
            _globalProgressController = globalProgressController;
            _currentProgressDataProvider = currentProgressDataProvider;
            _globalProgressDataProvider = globalProgressDataProvider;
        }
        
        /// <summary>
        /// Synchronous path: there is no animation, IsNew and NextStepSize are not used, and each
        /// meter is shown with its Size.
        /// </summary>
        public void UpdateProgress()
        {
            _currentProgress = UpdateProgressInternal(_currentProgressController, 
                _currentProgressDataProvider.GetData(GetProgressValue(_currentProgress)));
            
            _globalProgress = UpdateProgressInternal(_globalProgressController,
                _globalProgressDataProvider.GetData(GetProgressValue(_globalProgress)));
        }

        /// <summary>
        /// Only the current meter can be dimmed or shown.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
            _currentProgressController.SetEnabled(isEnabled);
        }

        /// <summary>
        /// If the animation throws, including on cancellation, _currentProgress is not reassigned,
        /// so the next call compares against the older data.
        /// </summary>
        public async Task UpdateProgressAsync(CancellationToken token)
        {
            _currentProgress = await UpdateProgressAsyncInternal(
                _currentProgressController,
                _currentProgress,
                _currentProgressDataProvider.GetData(GetProgressValue(_currentProgress)),
                () => UpdateGlobalProgressAsync(token),
                token);
        }

        /// <summary>
        /// Runs only as the completion callback of the current meter, so the global meter moves
        /// once per completed current cycle.
        /// </summary>
        private async Task UpdateGlobalProgressAsync(CancellationToken token)
        {
            var newProgress = _globalProgressDataProvider.GetData(GetProgressValue(_globalProgress));
            
            var progress = await UpdateProgressAsyncInternal(_globalProgressController, 
                _globalProgress, 
                newProgress, 
                () => Task.CompletedTask,
                token);

            _globalProgress = progress;

            // When the global meter reaches its size, its display is reset to 0 of that size at
            // once, while _globalProgress still holds the full value.
            if (newProgress.Value == newProgress.Size)
            {
                _globalProgressController.SetProgress(0, newProgress.Size);
            }
        }

        private Slot261ProgressData UpdateProgressInternal(ISlot261ProgressController controller,
            Slot261ProgressData newProgress)
        {
            controller.SetProgress(newProgress.Value, newProgress.Size);
            return newProgress;
        }

        private async Task<Slot261ProgressData> UpdateProgressAsyncInternal(ISlot261ProgressController controller,
            Slot261ProgressData currentProgress,
            Slot261ProgressData newProgress,
            System.Func<Task> completeCallBack,
            CancellationToken token)
        {
            // Checked before any display change, so a cancelled token leaves the meter untouched.
            token.ThrowIfCancellationRequested();
            
            // Equality looks only at Value and Size. When currentProgress is null, Equals returns
            // false, so the first async update always animates.
            if (newProgress.Equals(currentProgress))
            {
                return newProgress;
            }

            var progressSize = newProgress.Size;
            
            // Example: the meter is at 8 of 10 and new data is 2 with a next step size of 15. The
            // bar animates to 10/10, then the callback runs, then the bar is set to 0/15, then it
            // animates to 2/15.
            if (newProgress.IsNew)
            {
                // After a wrap, the bar is scaled by the next step's size, not by the Size in the
                // new data.
                progressSize = newProgress.NextStepSize;
                
                await controller.SetProgressAsync(currentProgress.Size, currentProgress.Size, token);
                // The callback runs between the fill and the reset, so the global meter animates
                // while the current bar is shown full.
                await completeCallBack();

                // Instant reset, with no animation.
                controller.SetProgress(0, progressSize);
            }

            await controller.SetProgressAsync(newProgress.Value, progressSize, token);

            return newProgress;
        }

        /// <summary>
        /// null counts as 0, the starting point for the first update.
        /// </summary>
        private int GetProgressValue(Slot261ProgressData data)
        {
            return data?.Value ?? 0;
        }
    }
    
    /// <summary>
    /// Immutable snapshot of one meter: its value and size, whether the value wrapped since the
    /// previous read, and the size of the next step.
    /// </summary>
    public class Slot261ProgressData : IEquatable<Slot261ProgressData>
    {
        public int Value { get; }
        public int Size { get; }
        public bool IsNew { get; }
        public int NextStepSize { get; }
        
        public Slot261ProgressData(int value, int size, bool isNew, int nextStepSize)
        {
            Value = value;
            Size = size;
            IsNew = isNew;
            NextStepSize = nextStepSize;
        }

        #region Equality

        /// <summary>
        /// IsNew and NextStepSize take no part in equality.
        /// </summary>
        public bool Equals(Slot261ProgressData other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Value == other.Value && Size == other.Size;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((Slot261ProgressData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two fields as Equals, and unchecked lets the multiplication wrap
                // instead of throwing. For Value 3 and Size 10: 3 * 397 = 1191, and 1191 XOR 10 =
                // 1197.
                return (Value * 397) ^ Size;
            }
        }

        #endregion
    }
}
