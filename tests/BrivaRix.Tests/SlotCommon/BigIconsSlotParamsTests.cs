/*
 * Checks that the icon enumerator of BigIconsSlotParams joins a 2x2 super symbol of icon 13 into
 * one complex index only when the whole block lies on the symbol reels 1 to 4. A block that
 * touches reel 0 comes back as plain icon 13.
 */
using System.Collections.Generic;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

namespace BrivaRix.Tests.SlotCommon
{
    public class BigIconsSlotParamsTests
    {
        [Fact]
        public void BigSymbolsAreJoinedOnlyOnTheSymbolReels()
        {
            // Each inner list passed to SetSpinedReels below is one line across the six reels.
            var slotParams = new BigIconsSlotParams
            {
                ReelCount = 6,
                LineCount = 4,
                SuperSymbols = new List<Symbol> { new Symbol(13, 2, 2) },
                SymbolReels = new[] { 1, 2, 3, 4 }
            };
            var enumerator = slotParams.CreateIconEnumerator();

            // A 2x2 block of icon 13 on reels 0-1 (reel 0 is no symbol reel) and one on reels 2-3.
            enumerator.SetSpinedReels(new List<List<int>>
            {
                new List<int> { 13, 13, 1, 1, 1, 1 },
                new List<int> { 13, 13, 1, 1, 1, 1 },
                new List<int> { 1, 1, 13, 13, 1, 1 },
                new List<int> { 1, 1, 13, 13, 1, 1 },
            });

            // The first block also covers reel 0, so even its cell on reel 1 stays plain 13. The
            // second block lies wholly on symbol reels and yields Symbol.GetComplexIndex(13, 2,
            // 2).
            Assert.Equal(13, enumerator.GetNext(0, 1));
            Assert.Equal(13, enumerator.GetNext(1, 1));
            Assert.Equal(Symbol.GetComplexIndex(13, 2, 2), enumerator.GetNext(2, 3));
        }
    }
}
