/*
 * Checks the per-reel stop parameters that SlotStopAction collects when scatters land, given the
 * anticipation config. ProbeStopAction exposes the protected CollectParams and sets the IsLocked
 * and AllAttempts arrays before use. The Spin config gives a 100 ms stop delay with anticipation
 * on. The Anticipation config needs three scatters across reels 0 to 4, with 2000 ms of continue
 * time when anticipating and 100 ms otherwise. The view puts scatters on reels 0, 1 and 3.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ActionsSlotStopActionTests
    {
        private const int Scatter = 9;

        [Fact]
        public void TwoScattersSpeedUpAndDelayTheThirdReelWhichTakesTheAnticipatorsDownWhenItMisses()
        {
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var view = new List<List<int>>
            {
                new List<int> { 1, Scatter, 2 }, new List<int> { Scatter, 3, 4 }, new List<int> { 1, 2, 3 },
                new List<int> { Scatter, 2, 3 }, new List<int> { 1, 2, 3 },
            };
            var stop = new ProbeStopAction(engine, view);

            // Params are read reel by reel in order; by the end of reel 1, two of the three needed
            // scatters are down.
            ReelStopParams first = stop.Params(0), second = stop.Params(1), third = stop.Params(2), fourth = stop.Params(3);

            // Reel 0 shows an anticipator with the plain 100 ms stop delay.
            Assert.True(first.ShowAnticipator && !first.AddAccelerationFromNextReel && first.Delay == 100);
            // Reel 1 holds the second scatter, so it also adds acceleration from the next reel.
            Assert.True(second.ShowAnticipator && second.AddAccelerationFromNextReel && second.Delay == 100);
            Assert.False(third.ShowAnticipator);
            // Reel 2 is the anticipated reel, so its delay is the 2000 ms anticipating continue
            // time. It lands no scatter, and it carries a real action to take the anticipators
            // down.
            Assert.Equal(2000, third.Delay);
            Assert.IsNotType<EmptyIntervalAction>(third.DisableAnticipatorAction);
            // Reel 3 has a scatter but comes after the miss, so it gets no anticipator and the 100
            // ms not-anticipating delay.
            Assert.False(fourth.ShowAnticipator);
            Assert.Equal(100, fourth.Delay);
        }

        private class ProbeStopAction : SlotStopAction
        {
            public ProbeStopAction(ReelEngine engine, List<List<int>> view)
                : base(engine, view, new Spin(), new Anticipation(), new DefaultReelSoundModel(null, null, null, new List<ISoundPlayerWrapper>(), null), null)
            {
                // Filled before any Params call; the test does not vary them.
                IsLocked = new bool[1];
                AllAttempts = new int[1];
            }

            /// <summary>
            /// Exposes CollectParams so a test can read one reel's parameters without running the
            /// stop.
            /// </summary>
            public ReelStopParams Params(int reel) => CollectParams(reel);
        }

        private class Spin : ISpinConfig
        {
            public int[] InitialIcons => null;
            public int[][] SpinedReels => null;
            public int SpinSpeed => 10;
            public bool UseAnticipation => true;
            public int[] Directions => null;
            public int AccelerationDuration => 0;
            public int SpinStartDelay => 0;
            public int SpinStopDelay => 100;
            public int ContinueDuration => 0;
            public int NoWinDelay => 0;
            public float BlinkDuration => 0;
            public int BlinkIterations => 0;
            public int[] SymbolReels => null;
            public float ScaleEffectDelta => 0;
            public float ScaleEffectFreezeCoef => 0;
        }

        private class Anticipation : IAnticipationConfig
        {
            public int AnticipatedSpinSpeed => 20;
            public int AcceleratedDuration => 0;
            public int[][] AnticipationReels => new[] { new[] { 0, 1, 2, 3, 4 } };
            public int[] AnticipationIcons => new[] { Scatter };
            public int[][] AdditionalAnticipationIcons => null;
            /// <summary>
            /// Three scatters are needed, so the reel after the second scatter is the one
            /// anticipated.
            /// </summary>
            public int[] MinIconsForWin => new[] { 3 };
            public int ContinueDurationAnticipating => 2000;
            public int ContinueDurationNotAnticipating => 100;
        }
    }
}
