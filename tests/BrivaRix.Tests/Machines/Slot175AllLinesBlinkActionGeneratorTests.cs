using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Polyline;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot175AllLinesBlinkActionGeneratorTests
    {
        [Fact]
        public void TheWinPaylinesAreDrawnTogetherBlinkOnceAndAreTakenDown()
        {
            var model = new Model();
            var renderer = new Renderer();
            var type = typeof(ILineModel).Assembly.GetType("TelmeRia.Slot.Slot.Slot175.Slot175AllLinesBlinkActionGenerator");
            var generator = Activator.CreateInstance(type, renderer, model, 100f);
            Func<List<Line>, AbstractIntervalAction> create = lines =>
                (AbstractIntervalAction) type.GetMethod("Create").Invoke(generator, new object[] { lines });

            var blink = create(new List<Line> { new Line { LineIndex = 0 }, new Line { LineIndex = 3 }, new Line { LineIndex = 1 } });
            blink.Begin();
            blink.Step(16);

            // Payline n is the line model's line n - 1; the scatter win (line 0) draws nothing.
            Assert.Equal(new[] { (0, 0, 255), (255, 0, 0) }, renderer.DrawableLines.Select(line => ((int)line.Color.R, (int)line.Color.G, (int)line.Color.B)));
            Assert.Equal(200, blink.DurationInMilliseconds, 1);
            for (var i = 0; i < 100 && !blink.IsDone; i++)
            {
                blink.Step(16);
            }

            Assert.True(blink.IsDone);
            Assert.Empty(renderer.DrawableLines);

            Assert.Equal(0, create(new List<Line> { new Line { LineIndex = 0 } }).DurationInMilliseconds, 1);
        }

        private class Model : ILineModel
        {
            private readonly ColoringLine[] _lines = { new ColoringLine(Color.Red, null), new ColoringLine(Color.White, null), new ColoringLine(Color.Blue, null) };

            public ColoringLine GetLine(int index) => _lines[index];
            public PolylinePoints GetLineData(int index) => null;
            public int LineCount => _lines.Length;
            public ColoringLine GetSymbolBoundLine(int index) => null;
            public PolylinePoints GetSymbolBoundLineData(int index) => null;
            public int SymbolBoundLineCount => 0;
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
