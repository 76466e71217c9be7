/*
 * Reads numeric values from a ProgressiveState's checkpoint list, matched by win type, and reports
 * how far the progress counter is from its size. When the list is missing, empty or has no match,
 * the result is neutral: 1 for multipliers and 0 for the coin pool.
 */
using System;
using System.Linq;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot
{
    public static class ProgressiveStateExtensions
    {
        public static double GetTotalBetMultiplier(this ProgressiveState state)
        {
            return state.GetTotalBetMultiplier("COLLECT_TOTAL_BET_MULTIPLIER_PRIZE");
        }

        /// <summary>
        /// Takes the first checkpoint whose winType matches exactly. The fallback of 1 lets callers
        /// multiply by the result without checking for it.
        /// </summary>
        public static double GetTotalBetMultiplier(this ProgressiveState state, string winType)
        {
            if (state.checkpoints.IsNullOrEmpty())
                return 1D;

            var winTypeCheckpoint = state.checkpoints.FirstOrDefault(i => i.winType == winType);

            return winTypeCheckpoint == null ? 1D : winTypeCheckpoint.ValueAsDouble();
        }

        public static double GetCoinsPrizePool(this ProgressiveState state)
        {
            if (state.checkpoints.IsNullOrEmpty())
                return default;

            var checkpoint = state.checkpoints.FirstOrDefault(i => i.winType == "COLLECT_COINS_PRIZE_POOL");

            return checkpoint == null ? default : checkpoint.ValueAsDouble();
        }

        /// <summary>
        /// Parses with the invariant culture, so a value such as "2.5" reads as 2.5 whatever the
        /// device locale is.
        /// </summary>
        public static double ValueAsDouble(this ProgressiveCheckpoint point)
        {
            return Convert.ToDouble(point.value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static bool HasCheckpoint(this ProgressiveState state, Func<ProgressiveCheckpoint, bool> predicate)
        {
            return !state.checkpoints.IsNullOrEmpty() && state.checkpoints.FirstOrDefault(predicate) != null;
        }

        /// <summary>
        /// Example: size 10 and progress 7 give 3. Nothing clamps the result, so progress past the
        /// size gives a negative number.
        /// </summary>
        public static int RemainingProgress(this ProgressiveState state)
        {
            return state.progressiveSize - state.currentProgress;
        }

        /// <summary>
        /// Uses exact equality, so progress above the size reports false.
        /// </summary>
        public static bool IsFilled(this ProgressiveState state)
        {
            return state.currentProgress == state.progressiveSize;
        }
    }
}
