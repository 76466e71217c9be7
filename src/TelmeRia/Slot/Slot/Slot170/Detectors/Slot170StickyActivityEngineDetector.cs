/*
 * Reports when a spin should update the sticky-icon jackpot. It compares the jackpot step from the
 * current response's sticky indexes with the step from the sticky icons counted in the previous
 * response's reels. A step is a sticky count minus the start offset given at construction. The
 * injected respin detector makes the last respin always count as active.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot170.Detectors
{
    internal class Slot170StickyActivityEngineDetector : IActivityStickyIconsWithJackpotDetector
    {
        private readonly int _stickyIconId;
        /// <summary>
        /// Subtracted from sticky counts to give a jackpot step, so a count equal to it gives step
        /// 0.
        /// </summary>
        private readonly int _startJackpotIndex;

        private readonly IActivityReSpinDetector _activityReSpinDetector;

        public Slot170StickyActivityEngineDetector(int stickyIconId,
            int startJackpotIndex, IActivityReSpinDetector activityReSpinDetector)
        {
            _stickyIconId = stickyIconId;
            _startJackpotIndex = startJackpotIndex;
            _activityReSpinDetector = activityReSpinDetector;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            var isLastReSpin = _activityReSpinDetector.IsLastReSpin(current, previous);
            var newStickyIconsCount = current.StickyIndexes.Count;
            var previousStickyJackpotIndex = GetPreviousStickyJackpotIndex(previous);
            // Example: with start 5, 7 sticky indexes give step 2, and the spin is active during
            // respins if the previous reels held any count other than 7 sticky icons.
            var newStickyJackpotIndex = newStickyIconsCount - _startJackpotIndex;
            return isLastReSpin || (current.ReSpinCount > 0 && newStickyIconsCount > _startJackpotIndex &&
                                    previousStickyJackpotIndex != newStickyJackpotIndex);
        }

        public int GetNewStickyJackpotIndex(SpinResponse current, SpinResponse previous)
        {
            var newStickyIconsCount = current.StickyIndexes.Count;
            // No sticky icons returns 0 rather than a negative step, but a count below the start
            // index still gives a negative result.
            if (newStickyIconsCount == 0)
            {
                return 0;
            }

            return newStickyIconsCount - _startJackpotIndex;
        }

        private int GetPreviousStickyIconsCount(SpinResponse previous)
        {
            // Counts the sticky icon id across all previous reels. A null previous response or
            // null reels gives 0.
            return previous?.ViewReels?.SelectMany(i => i)
                .Count(i => i == _stickyIconId) ?? 0;
        }

        public int GetPreviousStickyJackpotIndex(SpinResponse previous)
        {
            // With no previous response this is the negated start index, e.g. -5, which never
            // equals a step that IsActive accepts.
            return GetPreviousStickyIconsCount(previous) - _startJackpotIndex;
        }
    }
}
