/*
 * Calls the static Slot159Helper.ChangeSpinResult by reflection on two spin results of three
 * one-icon lists. When the middle list holds icon 2, all three end up as 2; with 6 there, they
 * stay 5, 6, 7. The method changes the passed SpinResult itself, and its return value is not used.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot159;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot159HelperTests
    {
        [Fact]
        public void ALongIconTheServerNamesInOneRowFillsItsReelAndOtherIconsStay()
        {
            var withLong = new SpinResult { viewReels = new List<List<int>> { new List<int> { 5 }, new List<int> { 2 }, new List<int> { 7 } } };
            var without = new SpinResult { viewReels = new List<List<int>> { new List<int> { 5 }, new List<int> { 6 }, new List<int> { 7 } } };

            var change = typeof(Slot159GraphicsSlotGame).Assembly.GetType("TelmeRia.Slot.Slot.Slot159.Slot159Helper").GetMethod("ChangeSpinResult");
            change.Invoke(null, new object[] { withLong });
            change.Invoke(null, new object[] { without });

            Assert.Equal(new[] { 2, 2, 2 }, withLong.viewReels.ConvertAll(line => line[0]));
            Assert.Equal(new[] { 5, 6, 7 }, without.viewReels.ConvertAll(line => line[0]));
        }
    }
}
