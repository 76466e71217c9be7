/*
 * Runs RegularSpinLineAction frame by frame and checks how long its blinking of win lines lasts.
 * The Blink config sets a 100 ms blink with 2 iterations, and Renderer is an empty line renderer
 * for the action to draw into.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ActionsRegularSpinLineActionTests
    {
        [Fact]
        public void EachWinLineBlinksItsIterationsOnTheFrameLoopAndTheActionThenEnds()
        {
            var renderer = new Renderer();
            // Two lines, both with index 0 and no icons, so the duration depends only on the line
            // count and the blink config.
            var lines = new List<Line> { new Line { LineIndex = 0, IconsIndexes = new List<int>() }, new Line { LineIndex = 0, IconsIndexes = new List<int>() } };
            var action = new RegularSpinLineAction(null, new List<List<int>> { new List<int> { 1 } }, lines, null, renderer, new Blink(), "repeated", null, null, null, null);

            // elapsed counts only the frames before the one that reports done. That means 800 ms
            // of blinking can end at 784, which is 49 frames of 16 ms.
            var elapsed = 0;
            // Steps in 16 ms frames until Step reports done, capped at 10 seconds so that an
            // action that never ends fails the range check instead of hanging.
            while (!action.Step(16) && elapsed < 10000)
            {
                elapsed += 16;
            }

            // two lines, each 2 iterations of a 100 ms fade out and in, plus a frame for each instant step
            Assert.InRange(elapsed, 784, 1000);
            Assert.True(action.IsDone);
        }

        private class Renderer : IReelsLinesObject
        {
            public List<ColoringLine> DrawableLines { get; } = new List<ColoringLine>();
        }

        private class Blink : ISpinConfig
        {
            public int[] InitialIcons => null;
            public int[][] SpinedReels => null;
            public int SpinSpeed => 0;
            public bool UseAnticipation => false;
            public int[] Directions => null;
            public int AccelerationDuration => 0;
            public int SpinStartDelay => 0;
            public int SpinStopDelay => 0;
            public int ContinueDuration => 0;
            public int NoWinDelay => 0;
            /// <summary>
            /// BlinkDuration and BlinkIterations are the only values the timing here depends on.
            /// </summary>
            public float BlinkDuration => 100;
            public int BlinkIterations => 2;
            public int[] SymbolReels => null;
            public float ScaleEffectDelta => 0;
            public float ScaleEffectFreezeCoef => 0;
        }
    }
}
