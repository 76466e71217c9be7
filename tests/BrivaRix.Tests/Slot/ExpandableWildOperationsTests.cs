/*
 * Tests how expandable wilds are chosen and shown. GetExpandableWildReels takes view reels listed
 * reel by reel and win lines whose icon indexes are flat cell numbers, and it keeps a wild reel
 * only if a line crosses it. The second test runs the base line action for two lines in series on
 * the frame pulse. It logs every start and stop sent to a recording activator, which shows how one
 * line hands the expanded wilds on to the next.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.SlotCommon.Slot94;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class ExpandableWildOperationsTests
    {
        [Fact]
        public void AWildExpandsOverItsReelOnlyWhenAWinLineCrossesTheReel()
        {
            // 3 reels of 3 rows, wild 9 on reels 0 and 2; the win crosses reels 0 and 1 (index = row * 3 + reel)
            var viewReels = new List<List<int>> { new List<int> { 1, 9, 2 }, new List<int> { 1, 1, 1 }, new List<int> { 9, 2, 2 } };
            var winLines = new List<Line> { new Line { LineIndex = 1, IconsIndexes = new List<int> { 3, 4 } } };

            // Line cells 3 and 4 lie on reels 0 and 1, and reel 0 holds a wild. Reel 2 holds a
            // wild too, but no cell of the line is on it, so only 0 is returned.
            var reels = new ExpandableWildOperations().GetExpandableWildReels(viewReels, winLines, new List<int> { 9 }, new BaseWildEnumerator(3));

            Assert.Equal(new[] { 0 }, reels);
        }

        [Fact]
        public void EachLineTakesOverTheExpandedWildsAndCyclesThoseOfTheReelsItCrosses()
        {
            // wild 9 fills reels 0 and 2; line A crosses reels 0 and 1, line B reels 1 and 2
            var viewReels = new List<List<int>> { new List<int> { 9, 9, 9 }, new List<int> { 1, 1, 1 }, new List<int> { 9, 9, 9 } };
            var lineA = new Line { LineIndex = 1, IconsIndexes = new List<int> { 3, 4 } };
            var lineB = new Line { LineIndex = 2, IconsIndexes = new List<int> { 4, 5 } };
            var activator = new LoggingActivator();
            var action = new LinesAction(viewReels, new List<Line> { lineA, lineB }, activator);
            // Marks both wild reels as already expanded, each with animation 0, which the first
            // line then stops.
            action.Expanded(new List<ReelActivatorParameters> { new ReelActivatorParameters(0, 0, 9, 0), new ReelActivatorParameters(2, 0, 9, 0) });

            var game = new Game();
            new ActionActivator(game.FramePulse, new SeriesAction(action.Show(lineA), action.Show(lineB))).Start();
            // The series is driven by the game's frame pulse, so the game has to be ticked; every
            // duration here is zero, and five ticks cover both lines.
            for (var i = 0; i < 5; i++)
                game.Tick(TimeSpan.FromMilliseconds(16));

            // Line A stops animation 0 on both expanded reels and cycles reel 0. Line B stops that
            // cycle and cycles reel 2, the only expanded reel it crosses.
            Assert.Equal(new[] { "stop 0 0", "stop 2 0", "start 0 cycle", "stop 0 cycle", "start 2 cycle" }, activator.Log);
        }

        /// <summary>
        /// Opens the protected parts of the base action: Expanded sets the expanded reels directly
        /// and Show builds the action for one line, while the dependencies this path never uses are
        /// null.
        /// </summary>
        private class LinesAction : BaseExpandableWildLineAction
        {
            public LinesAction(List<List<int>> viewReels, List<Line> winLines, IReelAnimationActivator activator)
                : base(null, viewReels, winLines, null, null, null, "anim", new List<int> { 9 }, null, new BaseWildEnumerator(3), activator, new ExpandableWildOperations())
            {
            }

            public void Expanded(List<ReelActivatorParameters> parameters) => ReelActivatorParameters = parameters;

            public AbstractIntervalAction Show(Line line) => CollectLineAction(line, new EmptyIntervalAction(0));

            protected override AbstractIntervalAction Build() => new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Logs reel and animation name for each call and reports zero duration, so no action waits
        /// on an animation.
        /// </summary>
        private class LoggingActivator : IReelAnimationActivator
        {
            public readonly List<string> Log = new List<string>();

            public ReelEngine Engine { get; set; }

            public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber) => Log.Add($"start {reelNumber} {Name(animationNumber)}");

            public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber) => Log.Add($"stop {reelNumber} {Name(animationNumber)}");

            public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber) => 0;

            public void Deinitialize()
            {
            }

            private static string Name(int animationNumber) => animationNumber == WildActivator.CycleAnimation ? "cycle" : animationNumber.ToString();
        }
    }
}
