/*
 * Checks how an icon's cells grow down its reel, in steps of the reel count, until its height is
 * reached, and how a clone compares with its source.
 */
using TelmeRia.Slot.Slot.Slot199.Models;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class IconPositionsModelTests
    {
        [Fact]
        public void AnIconGrowsDownItsReelUpToItsHeightAndKeepsItsPlaceByItsFirstCell()
        {
            // Reel 2 of a 5-reel field, from line 0: cells 2, 7, 12 with a height of 3.
            var model = new IconPositionsModel(2, 0, TransformationType.Dynamic, 3, 2);
            // Adding 7 twice leaves a single 7, so one cell of the height of 3 is still missing.
            model.AddPositions(7, 7);
            var copy = model.Clone();
            copy.AddPosition(12);

            Assert.Equal(new[] { 2, 7 }, model.Positions);
            Assert.Equal(1, model.PositionsAmountToComplete);
            Assert.False(copy.IsCanBeResized);
            Assert.Equal(12, copy.TailPosition);
            // The clone holds the extra cell 12, yet still equals the original, so equality here
            // ignores the added cells.
            Assert.Equal(model, copy);
        }
    }
}
