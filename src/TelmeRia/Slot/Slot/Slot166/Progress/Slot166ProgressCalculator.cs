/*
 * Reuses the Slot152 progress calculation for Slot166 and changes only which checkpoints count as
 * progressive. Those are checkpoints whose win type is the average-bet multiplier prize, a
 * mini-game start or a bonus-game start.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot166.Progress
{
    using TelmeRia.Slot.Slot.Slot152;

    public class Slot166ProgressCalculator : Slot152ProgressCalculator
    {
        public Slot166ProgressCalculator(ProgressiveState progressiveState)
            : base(progressiveState)
        {
        }

        protected override bool IsProgressiveCheckpoint(ProgressiveCheckpoint checkpoint) =>
            checkpoint.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE" ||
            checkpoint.winType == "START_MINI_GAME" ||
            checkpoint.winType == "START_BONUS_GAME";
    }
}
