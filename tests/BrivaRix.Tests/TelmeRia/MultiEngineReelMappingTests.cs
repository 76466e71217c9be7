/*
 * Checks how a sub-engine's rectangle of reels and lines maps the field's reels, position indexes
 * and win lines onto its own.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class MultiEngineReelMappingTests
    {
        // A 4x3 field (reels x lines) whose icon ids tell their place: 10 * reel + line.
        private static readonly List<List<int>> Field = Enumerable.Range(0, 4)
            .Select(reel => Enumerable.Range(0, 3).Select(line => 10 * reel + line).ToList()).ToList();

        private static MultiEngineReelMapping Mapping() =>
            new MultiEngineReelMapping(new Rectangle(1, 1, 2, 2), new Size(4, 3), new WinLinesMapping(50, 10), new ActivityDetectorBridge());

        [Fact]
        public void TheEngineSeesItsOwnReelsAndLinesOfTheField()
        {
            var sub = Mapping().ExtractSubViewReels(Field);

            Assert.Equal(new[] { new[] { 11, 12 }, new[] { 21, 22 } }, sub.Select(r => r.ToArray()));
        }

        [Fact]
        public void TheIndexesMappingTakesTheEnginesFieldPositionsToItsOwnInItsOrder()
        {
            var mapping = Mapping().IndexesMapping;

            Assert.Equal(new[] { 5, 6, 9, 10 }, mapping.Keys);
            Assert.Equal(new[] { 0, 1, 2, 3 }, mapping.Values);
        }

        [Fact]
        public void OnlyTheEnginesWinLinesAreKeptRenumberedWithTheirIconsInsideTheEngine()
        {
            var lines = new List<Line>
            {
                new Line { LineIndex = 49, IconsIndexes = new List<int> { 5 } },
                // Field positions 5 (reel 1, line 1), 6 (reel 2, line 1), 11 (reel 3, line 2).
                new Line { LineIndex = 52, IconsIndexes = new List<int> { 5, 6, 11 }, WinAmount = 30 },
                new Line { LineIndex = 60, IconsIndexes = new List<int> { 5 } },
            };

            var sub = Mapping().ExtractSubWinLines(lines);

            Assert.Single(sub);
            Assert.Equal(2, sub[0].LineIndex);
            Assert.Equal(new[] { 0, 1 }, sub[0].IconsIndexes);
            Assert.Equal(30, sub[0].WinAmount);
        }
    }
}
