/*
 * Checks Slot148ReelsSubstituteHelper.GetFreeSpinsReels. In multiplier free spins with spin count
 * 3, the column at index 2 is replaced: 24 in row 0 and 25 in row 11, while the source rows stay
 * unchanged. In sticky free spins the same list object comes back, and spin count 9, past a
 * five-column row, leaves the values as they were.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot148;
using TelmeRia.Slot.Slot.Slot148.Reels;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot148ReelsSubstituteTests
    {
        private static List<List<int>> Rows(int count) =>
            Enumerable.Range(0, count).Select(_ => new List<int> { 7, 8, 9, 10, 11 }).ToList();

        [Fact]
        public void MultiplierFreeSpinsPutTheWildOfEachTenRowsOnTheColumnOfTheSpinCount()
        {
            var source = Rows(12);

            var reels = new Slot148ReelsSubstituteHelper().GetFreeSpinsReels(Slot148Constants.MultiplierFreeSpins, 3, source);

            Assert.Equal(24, reels[0][2]);
            Assert.Equal(25, reels[11][2]);
            Assert.Equal(new[] { 7, 8, 9, 10, 11 }, source[0]);
        }

        [Fact]
        public void OtherModesAndSpinCountsOutsideTheRowKeepTheReels()
        {
            var source = Rows(2);

            Assert.Same(source, new Slot148ReelsSubstituteHelper().GetFreeSpinsReels(Slot148Constants.StickyFreeSpins, 3, source));
            Assert.Equal(source, new Slot148ReelsSubstituteHelper().GetFreeSpinsReels(Slot148Constants.MultiplierFreeSpins, 9, source));
        }
    }
}
