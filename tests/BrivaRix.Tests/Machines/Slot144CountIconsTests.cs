/*
 * Checks CountIcons on the reel 4, 9, 4, 1, 7: the set { 4, 7 } matches three positions, the lone
 * icon 4 two.
 */
using TelmeRia.Slot.Slot.Slot144;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot144CountIconsTests
    {
        [Fact]
        public void AReelCountsEveryIconThatIsInTheAnticipationSet()
        {
            var reel = new[] { 4, 9, 4, 1, 7 };

            Assert.Equal(3, reel.CountIcons(new[] { 4, 7 }));
            Assert.Equal(2, reel.CountIcons(4));
        }
    }
}
