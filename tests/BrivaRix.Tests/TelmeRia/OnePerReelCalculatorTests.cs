/*
 * Checks which reels the one-per-reel anticipation calculator marks once enough scatter reels have
 * landed, within the configured reel range.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class OnePerReelCalculatorTests
    {
        private const int Scatter = 9;

        /// <summary>
        /// The icon count limit starts at 2. The reel range includes its upper end, since reel 3 is
        /// kept under a limit of 0 to 3.
        /// </summary>
        private static OnePerReelCalculator Calculator(int reelsFrom, int reelsTo) =>
            new OnePerReelCalculator(new AnticipationCalculatorConfig
            {
                IconCountLimit = new Range(2, 4),
                ReelIndexLimit = new Range(reelsFrom, reelsTo)
            });

        [Fact]
        public void ReelsAfterTwoScattersAnticipateAndTheOneThatLandsAThirdSucceeds()
        {
            var viewReels = new List<List<int>>
            {
                new List<int> { 1, Scatter, 2 },
                new List<int> { Scatter, 3, 4 },
                new List<int> { 5, 6, 7 },
                new List<int> { 1, 2, Scatter },
                new List<int> { 3, 4, 5 },
            };

            var result = Calculator(0, 4).Calculate(new[] { Scatter }, viewReels);

            // Scatters on reels 0 and 1 make reels 2 to 4 anticipate, and reel 3 lands the third
            // scatter, so only reel 3 succeeds.
            Assert.Equal(new[] { 2, 3, 4 }, result.Select(r => r.ReelIndex));
            Assert.Equal(new[] { false, true, false }, result.Select(r => r.IsAnticipationSuccessful));
            Assert.Equal(new[] { 0, 1 }, result[0].IconsOnReels.Select(i => i.Reel));
            Assert.Equal(1, result[0].IconsOnReels[0].Line);
        }

        [Fact]
        public void ScattersOnOneReelCountOnceAndReelsOutsideTheLimitNeverAnticipate()
        {
            var viewReels = new List<List<int>>
            {
                new List<int> { Scatter, Scatter, 2 },
                new List<int> { 1, 3, 4 },
                new List<int> { Scatter, 6, 7 },
                new List<int> { 1, 2, 3 },
                new List<int> { 3, 4, 5 },
            };

            // Reel 0's two scatters count as one, so two scatter reels are reached only after reel
            // 2. Reel 4 is then cut off by the limit.
            Assert.Equal(new[] { 3 }, Calculator(0, 3).Calculate(new[] { Scatter }, viewReels).Select(r => r.ReelIndex));
        }
    }
}
