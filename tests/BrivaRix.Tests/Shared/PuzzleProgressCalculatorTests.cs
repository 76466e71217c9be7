/*
 * Tests how the puzzle progress feature maps progress onto pieces. The puzzle has size 350 and
 * checkpoints listed at 150, 100 and 350. The calculator results treat them in coordinate order:
 * 100 is index 0, 150 is index 1, 350 is index 2. The first test checks that
 * Slot282ResponseModifier adds a prize to the spin's win from the start response's puzzle layout
 * and the spin's own checkpoint bet.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot282.Response;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class PuzzleProgressCalculatorTests
    {
        /// <summary>
        /// Supplies only the start game response the modifier reads. Previous is always null.
        /// </summary>
        private sealed class Responses : IStartGameResponseProvider
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; set; }
        }

        /// <summary>
        /// Only the first two checkpoints have the collect-prize win type, and the third starts a
        /// mini game instead.
        /// </summary>
        private static ProgressiveState Puzzle() => new ProgressiveState
        {
            progressiveType = "RANDOM_COLLECTIBLE",
            progressiveSize = 350,
            checkpoints = new List<ProgressiveCheckpoint>
            {
                new ProgressiveCheckpoint { coordinate = 150, value = "3", winType = PuzzleProgressCalculator.CollectPrizeWinType },
                new ProgressiveCheckpoint { coordinate = 100, value = "2", winType = PuzzleProgressCalculator.CollectPrizeWinType },
                new ProgressiveCheckpoint { coordinate = 350, value = "5", winType = "START_MINI_GAME" },
            },
        };

        [Fact]
        public void APieceOpenedOnItsCheckpointPaysItsValueTimesTheAverageBet()
        {
            var spin = new SpinResponse
            {
                WinAmount = 40,
                ProgressiveStates = new List<ProgressiveState>
                {
                    new ProgressiveState
                    {
                        // Progress 450 over a size of 350 leaves progress 100. That lands on the
                        // checkpoint with value "2", and the spin's average bet is 1000.
                        currentProgress = 450, progressiveSize = 350,
                        checkpoints = new List<ProgressiveCheckpoint> { new ProgressiveCheckpoint { averageBet = 1000 } },
                    },
                },
            };
            var start = new StartGameResponse { SpinResponse = new SpinResponse { ProgressiveStates = new List<ProgressiveState> { Puzzle() } } };

            new Slot282ResponseModifier(new Responses { Response = start }).Modify(spin, null);

            // 40 + 2 × 1000 = 2040.
            Assert.Equal(2040, spin.WinAmount);
        }

        [Fact]
        public void ProgressOnACheckpointHasCompletedItsPieceAndFacesTheNext()
        {
            var calculator = new PuzzleProgressCalculator(Puzzle());

            // At progress 100, the piece ending at 100 is complete. Relative progress is 0, the
            // current piece size is 100, the next piece is 150 − 100 = 50, and the next checkpoint
            // index is 1.
            Assert.Equal((0, 100, 50, 1), (calculator.GetRelativeProgress(100), calculator.GetCurrentProgressiveSize(100),
                calculator.GetNextProgressiveSize(100), calculator.GetNextCheckpointIndex(100)));
            // At 120, relative progress is 120 − 100 = 20, the next piece is still 50, and the
            // passed checkpoint is index 0.
            Assert.Equal((20, 50, 0), (calculator.GetRelativeProgress(120), calculator.GetNextProgressiveSize(120),
                calculator.GetPassedCheckpointIndex(120)));
            // At 350 no checkpoint lies ahead, so the index is -1.
            Assert.Equal(-1, calculator.GetNextCheckpointIndex(350));
            // The checkpoint at 350 is not of the collect-prize type, so opening it pays 0
            // whatever the bet value.
            Assert.Equal(0, calculator.GetPuzzleOpeningPrizeValue(350, new ProgressiveState { betValue = 10 }));
        }
    }
}
