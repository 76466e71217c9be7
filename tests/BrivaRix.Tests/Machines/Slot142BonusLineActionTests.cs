/*
 * Builds a Slot142BonusLineAction by reflection over a one-row, three-reel view with icon 5 on
 * reels 0 and 2 and icon 3 on reel 1. It gets one win line through positions 0, 1 and 2, and a
 * bonus icon list of { 5 }. After Begin and one 16 ms step of its all-lines blink, the fake
 * renderer must hold exactly the frames for positions 0 and 2, in that order. A frame is therefore
 * drawn only where the win line crosses a bonus icon. Model hands out three coloured symbol-bound
 * frames by index and returns null or zero for everything else, while Renderer only collects what
 * the action draws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Polyline;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot134;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot142BonusLineActionTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void OnlyTheFramesOfTheBonusIconsInTheWinLinesBlinkTogether()
        {
            var model = new Model();
            var renderer = new Renderer();
            var view = new List<List<int>> { new List<int> { 5 }, new List<int> { 3 }, new List<int> { 5 } };
            var winLines = new List<Line> { new Line { LineIndex = 0, IconsIndexes = new List<int> { 0, 1, 2 } } };
            var type = typeof(Slot134Config).Assembly.GetType("TelmeRia.Slot.Slot.Slot142.Animations.Actions.Slot142BonusLineAction");
            // Constructor arguments are matched by position; the spin config sets a 100 ms blink
            // with one iteration.
            var line = System.Activator.CreateInstance(type, Any, null, new object[]
            {
                null, view, winLines, model, renderer, new ReelsSpinConfig { BlinkDuration = 100, BlinkIterations = 1 }, "anim", null,
                new List<int> { 5 }
            }, null);

            var blink = (AbstractIntervalAction)type.GetMethod("AllLinesBlinkAction", Any).Invoke(line, null);
            blink.Begin();
            blink.Step(16);

            // The blink fades the drawn frames' alpha, so their colours are told apart by RGB.
            Assert.Equal(new[] { (255, 0, 0), (0, 0, 255) }, renderer.DrawableLines.Select(frame => ((int)frame.Color.R, (int)frame.Color.G, (int)frame.Color.B)));
        }

        private class Model : ILineModel
        {
            /// <summary>
            /// Each frame's colour marks its position: red is position 0, white position 1, blue
            /// position 2, so the assert can tell which frames were drawn.
            /// </summary>
            public readonly ColoringLine[] Frames = { new ColoringLine(Color.Red, null), new ColoringLine(Color.White, null), new ColoringLine(Color.Blue, null) };

            public ColoringLine GetLine(int index) => null;
            public PolylinePoints GetLineData(int index) => null;
            public int LineCount => 0;
            public ColoringLine GetSymbolBoundLine(int index) => Frames[index];
            public PolylinePoints GetSymbolBoundLineData(int index) => null;
            public int SymbolBoundLineCount => Frames.Length;
            public ColoringLine GetReelBoundLine(int index, int icon) => null;
            public PolylinePoints GetReelBoundLineData(int reelIndex, int icon) => null;
            public int ReelBoundLineCount => 0;
        }

        private class Renderer : IReelsLinesObject
        {
            public List<ColoringLine> DrawableLines { get; } = new List<ColoringLine>();
        }
    }
}
