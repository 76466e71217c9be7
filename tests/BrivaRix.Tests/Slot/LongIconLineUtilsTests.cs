using System.Collections.Generic;
using TelmeRia.Slot.LongIcons;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class LongIconLineUtilsTests
    {
        [Fact]
        public void ALongIconIsAnimatedFromTheRowOfItsTopPart()
        {
            // icon 7 is 2 rows long; rows 1-4 hold two whole long icons
            var reel = new List<int> { 3, 7, 7, 7, 7 };
            Assert.Equal(701, 7.GetLongIconIndex());
            Assert.Equal(1, LongIconLineUtils.GetCorrectLongIconLine(7, 2, 2, reel));
            Assert.Equal(3, LongIconLineUtils.GetCorrectLongIconLine(7, 4, 2, reel));
        }

        [Fact]
        public void ALongIconCutByTheTopOfTheViewHasItsTopPartAboveIt()
        {
            // icon 7 is 3 rows long and shows only its two lower parts
            var reel = new List<int> { 7, 7, 4 };
            Assert.Equal(-1, LongIconLineUtils.GetCorrectLongIconLine(7, 0, 3, reel));
            Assert.Equal(-1, LongIconLineUtils.GetCorrectLongIconLine(7, 1, 3, reel));
        }
    }
}
