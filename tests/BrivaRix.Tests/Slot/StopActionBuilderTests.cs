/*
 * Checks a sequential stop action that SlotStopActionBuilder builds for three reels. Each reel
 * starts anticipation, delays 500 ms only when the provider anticipates that reel, logs its stop,
 * and then stops all anticipations. One Provider object is both the IAnticipationProvider and the
 * IReelAnticipator it hands back. It anticipates only reel 1 and writes its start and end into the
 * log the stops also use. Steps of zero time move through every instant step but cannot use up a
 * delay, so the log shows exactly where the sequence waits.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Slot.Actions;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class StopActionBuilderTests
    {
        [Fact]
        public void ReelsRunTheirStepsInTurnAndOnlyTheAnticipatedReelStartsHoldsAndEndsItsAnticipation()
        {
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 3, 3), null);
            var log = new List<string>();
            var provider = new Provider(1, log);

            // Only reel 1 ever logs "start" and "end". StartAnticipation and EndAnticipation are
            // therefore reached only for the anticipated reel, while reels 0 and 2 log just their
            // stops.
            var action = new SlotStopActionBuilder(engine, null, BuildType.Sequential)
                .AddReelStopAction((rb, index) => rb
                    .AddStartAnticipation(provider, CancellationToken.None)
                    .AddDelayIf(500, () => provider.HasAnticipation(index))
                    .AddCustom(new FuncIntervalAction(() => log.Add("stop " + index)))
                    .AddStopAllAnticipations(), BuildType.Sequential)
                .Build();

            // frames with no time passing: reel 1 has started its anticipation and holds
            for (int i = 0; i < 6; i++)
            {
                // Reel 0 finishes within these steps. Reel 1 then starts its anticipation and sits
                // in its 500 ms delay, which no number of zero-time steps can pass.
                action.Step(0);
            }
            Assert.Equal(new[] { "stop 0", "start 1" }, log);

            // This step spends exactly the 500 ms delay. The zero steps after it let reel 1 log
            // its stop and end, and reel 2 then runs straight through.
            action.Step(500);
            for (int i = 0; i < 6; i++)
            {
                action.Step(0);
            }
            Assert.Equal(new[] { "stop 0", "start 1", "stop 1", "end 1", "stop 2" }, log);
            Assert.True(action.IsDone);
        }

        /// <summary>
        /// GetAnticipationAsync returns itself as an already completed task, so the start step
        /// never has to wait. HasAnticipation is true for the reel index given to the constructor
        /// and for no other.
        /// </summary>
        private class Provider : IAnticipationProvider, IReelAnticipator
        {
            private readonly int _reel;
            private readonly List<string> _log;

            public Provider(int reel, List<string> log)
            {
                _reel = reel;
                _log = log;
            }

            public void Update(AnticipationResult data)
            {
            }

            public Task<IReelAnticipator> GetAnticipationAsync(int reelIndex, CancellationToken token) => Task.FromResult<IReelAnticipator>(this);

            public bool HasAnticipation(int reelIndex) => reelIndex == _reel;

            public IReelAnticipationResult GetAnticipationResult(int reelIndex) => null;

            public void StartAnticipation() => _log.Add("start " + _reel);

            public void EndAnticipation() => _log.Add("end " + _reel);
        }
    }
}
