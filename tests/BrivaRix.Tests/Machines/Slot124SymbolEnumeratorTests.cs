/*
 * Checks that a Slot124SymbolEnumerator reel with nudging on answers only for ids mapped to a win
 * tape index, giving -1 for any other id, and that it falls back to the spun reels once nudging is
 * turned off.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using TelmeRia.Slot.Slot.Slot124;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot124SymbolEnumeratorTests
    {
        [Fact]
        public void ANudgingReelYieldsOnlyItsMappedWinIds()
        {
            var enumerator = new Slot124SymbolEnumerator(5, 3, new List<Symbol>(), _ => 3);
            enumerator.SetSpinedReels(Enumerable.Range(0, 5).Select(r => new List<int> { 5, 6, 7 }).ToList());
            enumerator.SetWinTapes(0, new[] { 2, 2, 2 });
            enumerator.SetMappedWinIndex(0, 0, 10);

            enumerator.SetNudgingActive(0, true);
            Assert.Equal(-1, enumerator.GetNext(0, 11));
            Assert.Equal(2, enumerator.GetNext(0, 10));

            enumerator.SetNudgingActive(0, false);
            // Id 11, which gave -1 while nudging, now gives 7, a value found only in the spun
            // reels 5, 6, 7.
            Assert.Equal(7, enumerator.GetNext(0, 11));
        }
    }
}
