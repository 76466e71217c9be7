/*
 * Builds a Slot166ProgressCalculator over a bar of size 100 with checkpoints at 60, 20 and 40,
 * listed out of order. At 45, the relative progress is 45 - 20 = 25 and the next size is 60 - 20 =
 * 40, with cut index 0 passed. At 60, the current size is 40 and index 1 is passed. At 10, no cut
 * is passed yet, so the index is null.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot166.Progress;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot166ProgressCalculatorTests
    {
        [Fact]
        public void OnlyPrizeMiniGameAndBonusCheckpointsCutTheBar()
        {
            var calculator = new Slot166ProgressCalculator(new ProgressiveState
            {
                progressiveSize = 100,
                checkpoints = new List<ProgressiveCheckpoint>
                {
                    new ProgressiveCheckpoint { coordinate = 60, winType = "START_MINI_GAME" },
                    new ProgressiveCheckpoint { coordinate = 20, winType = "COLLECT_AVG_BET_MULTIPLIER_PRIZE" },
                    new ProgressiveCheckpoint { coordinate = 40, winType = "JACKPOT" },
                },
            });

            // 40 is not counted: at 45 the piece under way runs from 20 to 60.
            Assert.Equal((25, 40, 0), (calculator.GetRelativeProgress(45), calculator.GetNextProgressiveSize(45),
                calculator.GetPassedCheckpointIndex(45)));
            Assert.Equal((40, 1), (calculator.GetCurrentProgressiveSize(60), calculator.GetPassedCheckpointIndex(60)));
            Assert.Null(calculator.GetPassedCheckpointIndex(10));
        }
    }
}
