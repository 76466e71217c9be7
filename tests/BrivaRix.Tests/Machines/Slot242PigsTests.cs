using System.Collections.Generic;
using System.Linq;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot242.IconEnumerator;
using TelmeRia.Slot.Slot.Slot242.PigProcessors;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.SlotCommon.Slot242;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot242PigsTests
    {
        [Fact]
        public void ThePigControllerKnowsEachPigKindFromTheRespinsConfig()
        {
            var pigs = new Slot242PigProcessorController(new Slot242Config(), new EventAggregator());

            Assert.Equal(new[] { 30, 31, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 44, 45 }, pigs.AllPigs.OrderBy(x => x));
            Assert.Equal("copperPigPlusSpin", pigs.GetPigName(new Slot242StickedIcon(new IconIndex(0, 0, 44))));
            Assert.Equal("bankPig", pigs.GetPigName(new Slot242StickedIcon(new IconIndex(0, 0, 35))));
            Assert.True(pigs.IsBankPigIcon(42));
            Assert.False(pigs.IsBankPigIcon(30));
            // The +spin icon of the respin rows gives the respins back; it is no pig.
            Assert.True(pigs.IsPlusSpinIcon(32));
            Assert.False(pigs.IsPigIcon(32));
        }

        [Fact]
        public void TheReelsFakeWildAndFakeBankPigNeverShow()
        {
            var config = new Slot242Config();
            var enumerator = new Slot242IconEnumerator(config);
            enumerator.SetSpinedReels(new[] { 2, 29, 5 }.Select(id => Enumerable.Repeat(id, 5).ToList()).ToList());

            Assert.Contains(enumerator.GetNext(0, 0), config.Chest.ChestWildIds);
            Assert.Contains(enumerator.GetNext(0, 1), config.Regular.BankPigIcons);
            Assert.Equal(5, enumerator.GetNext(0, 2));
        }
    }
}
