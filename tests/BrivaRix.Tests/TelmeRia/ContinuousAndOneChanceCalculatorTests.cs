/*
 * Compares ContinuousCalculator and OneChanceCalculator on one view, each needing two to four
 * scatters over reels 0 to 4. Reel 0 holds two scatters, reels 2 and 3 one each, and reels 1 and 4
 * none.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ContinuousAndOneChanceCalculatorTests
    {
        private const int Scatter = 9;

        private static AnticipationCalculatorConfig Config() =>
            new AnticipationCalculatorConfig { IconCountLimit = new Range(2, 4), ReelIndexLimit = new Range(0, 4) };

        private static readonly List<List<int>> ViewReels = new List<List<int>>
        {
            new List<int> { Scatter, 1, Scatter },
            new List<int> { 2, 3, 4 },
            new List<int> { Scatter, 6, 7 },
            new List<int> { Scatter, 2, 3 },
            new List<int> { 3, 4, 5 },
        };

        [Fact]
        public void ContinuousRunEndsAtTheFirstReelWithoutAnIcon()
        {
            // Two scatters on reel 0 enable reel 1, which lands none: the run ends there.
            var result = new ContinuousCalculator(Config()).Calculate(new[] { Scatter }, ViewReels);

            Assert.Equal(new[] { 1 }, result.Select(r => r.ReelIndex));
            Assert.False(result[0].IsAnticipationSuccessful);
            Assert.Equal(new[] { 0, 2 }, result[0].IconsOnReels.Select(i => i.Line));
        }

        [Fact]
        public void OneChanceAnticipatesOnlyTheFirstQualifyingReel()
        {
            // Reels 0 and 2 give two icons (one a reel): reel 3 is the one chance and lands a third.
            var result = new OneChanceCalculator(Config()).Calculate(new[] { Scatter }, ViewReels);

            Assert.Equal(new[] { 3 }, result.Select(r => r.ReelIndex));
            // Reel 3 lands the third scatter, so its anticipation succeeds.
            Assert.True(result[0].IsAnticipationSuccessful);
        }
    }
}
