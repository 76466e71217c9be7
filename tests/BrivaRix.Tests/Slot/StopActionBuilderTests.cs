/*
 * Tests for slot reel stop actions, each checked against a string log that a fake writes to. The
 * first builds a sequential stop action over a reel engine whose log expects three reels, with a
 * fake provider that anticipates only reel 1, and steps it frame by frame to check the order of
 * stops and anticipation start and end. The second reaches a non-public method of a
 * landing-animation stop action through reflection and records which icon animation the activator
 * is asked to start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Stop;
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
            // Only reel 1 is anticipated, and the provider's start and end entries go into the
            // same list as the stop entries, so one log shows how they interleave.
            var provider = new Provider(1, log);

            // Sequential at both levels: the expected log needs each reel's start, delay, stop and
            // end to finish before the next reel's steps begin.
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
                // Step(0) advances no time, so the 500 ms delay cannot run out. Reel 0 skips its
                // delay because HasAnticipation(0) is false and stops at once. Reel 1 starts its
                // anticipation and then blocks in the delay. No "start" entry comes before "stop
                // 0", so the assertion expects no start call for the reel that is not anticipated.
                action.Step(0);
            }
            Assert.Equal(new[] { "stop 0", "start 1" }, log);

            // 500 ms covers the held delay exactly. The zero-time frames that follow let reel 1
            // stop and end its anticipation, and then let reel 2 run without a delay.
            action.Step(500);
            for (int i = 0; i < 6; i++)
            {
                action.Step(0);
            }
            // "end 1" appears once, so the stop-all steps of reels 0 and 2 add no entry of their
            // own to the log.
            Assert.Equal(new[] { "stop 0", "start 1", "stop 1", "end 1", "stop 2" }, log);
            Assert.True(action.IsDone);
        }

        [Fact]
        public void ALandingAnimationReelWithoutTheAnticipatedIconStillHighlightsTheNextReelOnARowOfTheReel()
        {
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 3, 3), null);
            var activator = new RecordingActivator();
            // reel 1 shows 2, 3, 4 and no scatter 13, yet reel 2 is anticipated after two scatters before it
            var stop = new SequentialAnticipatedSingleReelStopActionWithLandingAnimation(engine, 1, new List<int> { 2, 3, 4 }, 100, null,
                new ReelsAnticipationConfig { AnticipationIcons = new[] { 13 }, AnticipationReels = new[] { new[] { 2 } } },
                new DefaultReelSoundModel(null, null, null, new List<ISoundPlayerWrapper>(), null), activator, true, false, true);

            // ShowAnticipator is non-public, so it is invoked through reflection with 0 and 2. The
            // assertion then expects the start on reel 2, row 0.
            var actions = (IEnumerable<AbstractIntervalAction>)typeof(SequentialAnticipatedSingleReelStopActionWithLandingAnimation)
                .GetMethod("ShowAnticipator", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stop, new object[] { 0, 2 });
            // Only the first of the returned actions is begun, and that alone is expected to start
            // the highlight.
            actions.First().Begin();

            Assert.Equal(new[] { "start reel 2 row 0 icon 13" }, activator.Log);
        }

        /// <summary>
        /// Records only Start calls, as text with reel, row and icon. Stop and Deinitialize do
        /// nothing, and a duration of 0 means no wait is ever requested.
        /// </summary>
        private class RecordingActivator : IReelAnimationActivator
        {
            public readonly List<string> Log = new List<string>();

            public ReelEngine Engine { get; set; }

            public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber) =>
                Log.Add($"start reel {reelNumber} row {iconPosition} icon {iconIndex}");

            public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
            {
            }

            public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber) => 0;

            public void Deinitialize()
            {
            }
        }

        /// <summary>
        /// Acts as both the provider and the reel anticipator. GetAnticipationAsync returns an
        /// already completed task holding itself, so the start of an anticipation can finish inside
        /// a zero-time frame.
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

            /// <summary>
            /// True only for the reel given to the constructor; in the first test that is reel 1.
            /// </summary>
            public bool HasAnticipation(int reelIndex) => reelIndex == _reel;

            public IReelAnticipationResult GetAnticipationResult(int reelIndex) => null;

            public void StartAnticipation() => _log.Add("start " + _reel);

            public void EndAnticipation() => _log.Add("end " + _reel);
        }
    }
}
