/*
 * Checks that the replaceable icon factory converts between positions and reel/line pairs with
 * five reels per row.
 */
using TelmeRia.Shared.Slot.SlotCommon;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ReplaceableIconFactoryTests
    {
        [Fact]
        public void PositionsAreCountedRowByRowOverTheReels()
        {
            var factory = new ReplaceableIconFactory(5);

            var byPosition = factory.Create(7, 20);
            Assert.Equal(2, byPosition.ReelId);
            Assert.Equal(1, byPosition.LineId);
            Assert.Equal(20, byPosition.IconId);

            Assert.Equal(13, factory.Create(3, 2, 20).Position);
        }
    }
}
