using System.Collections.Generic;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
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

            var reels = new ExpandableWildOperations().GetExpandableWildReels(viewReels, winLines, new List<int> { 9 }, new BaseWildEnumerator(3));

            Assert.Equal(new[] { 0 }, reels);
        }
    }
}
