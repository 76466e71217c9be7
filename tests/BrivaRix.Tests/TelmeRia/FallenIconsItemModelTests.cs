/*
 * Checks where the fallen-icons model places removed icons, and what a recorded movement reports
 * about its icon and its target.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class FallenIconsItemModelTests
    {
        [Fact]
        public void RemovedIconsSitOnTheTopLineAndAMoveKeepsTheSourceIcon()
        {
            // Three reels of two lines: position 4 is reel 1, line 1; position 1 is reel 1, line 0.
            var reels = new List<List<int>> { new List<int> { 1, 2 }, new List<int> { 3, 4 }, new List<int> { 5, 6 } };
            var model = new FallenIconsItemModel(reels, new List<int> { 7, 8 });

            Assert.Equal(1, model.RemovedIcons[1].Line);
            Assert.Equal(8, model.RemovedIcons[1].DrawableIndex);

            model.AddMovement(1, 4);
            var index = model.MovedIcons[0].ToIconIndex();
            Assert.Equal(reels[index.Reel][index.Line], index.DrawableIndex);
            Assert.Equal(new Monosyne.Point(1, 1), model.MovedIcons[0].Target);
        }
    }
}
