/*
 * Checks that the pigs machine's icon enumerator swaps the fake wild and fake bank pig ids on spun
 * reels for ids from the config, while a plain id passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot242.IconEnumerator;
using TelmeRia.Slot.SlotCommon.Slot242;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot242PigsTests
    {
        [Fact]
        public void TheReelsFakeWildAndFakeBankPigNeverShow()
        {
            var config = new Slot242Config();
            var enumerator = new Slot242IconEnumerator(config);
            // Sets up three reels, each holding five copies of one id: 2, 29 and 5.
            enumerator.SetSpinedReels(new[] { 2, 29, 5 }.Select(id => Enumerable.Repeat(id, 5).ToList()).ToList());

            Assert.Contains(enumerator.GetNext(0, 0), config.Chest.ChestWildIds);
            Assert.Contains(enumerator.GetNext(0, 1), config.Regular.BankPigIcons);
            Assert.Equal(5, enumerator.GetNext(0, 2));
        }
    }
}
