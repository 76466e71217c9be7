using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using Monosyne;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot150EngineActivityTests
    {
        /// <summary>
        /// The 20 reels of Slot150's view: the main engine's 5, then the five mini-slots' 3 each.
        /// </summary>
        private static List<List<int>> View(Func<int, int> iconOfReel)
            => Enumerable.Range(0, 20).Select(reel => Enumerable.Repeat(iconOfReel(reel), 3).ToList()).ToList();

        [Fact]
        public void OnlyTheEngineWhosePartOfTheViewShowsItsOwnIconsIsActive()
        {
            // Slot150SlotParams' detectors of the main engine and of the second mini-slot.
            var engines = new[] { new IconsRangeEngineDetector(Enumerable.Range(0, 17).ToArray()),
                new IconsRangeEngineDetector(new[] { 18, 19, 20, 21, 22, 23 }) };
            var bounds = new[] { new Rectangle(0, 0, 5, 3), new Rectangle(8, 0, 3, 3) };
            var mappings = Enumerable.Range(0, 2).Select(i =>
                new MultiEngineReelMapping(bounds[i], new Size(20, 3), new WinLinesMapping(1, 1), engines[i])).ToList();
            // Reels 8 to 10 are the second mini-slot (icons 18 to 23); 17 and 24 belong to no engine.
            var secondMiniSlot = View(reel => reel >= 8 && reel <= 10 ? 20 : reel < 5 ? 17 : 24);
            var mainGame = View(reel => reel < 5 ? 3 : 24);

            Assert.Equal(new[] { false, true },
                mappings.Select(m => m.IsActive(secondMiniSlot, null, null)).ToArray());
            Assert.Equal(new[] { true, false },
                mappings.Select(m => m.IsActive(mainGame, null, null)).ToArray());
        }
    }
}
