using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot151JackpotTests
    {
        [Fact]
        public void OnlyTheJackpotScatterAndWildMakeAReelAJackpotReel()
        {
            IBaseJackpotHelper helper = new Slot151JackpotHelper();
            // Reel 0 holds the plain scatter and the busted jackpot scatter, reel 1 the jackpot wild.
            var viewReels = new List<List<int>> { new List<int> { 1, 36, 5 }, new List<int> { 7, 24, 3 } };

            Assert.False(helper.IsJackpotIconOnReel(viewReels, 0));
            Assert.True(helper.IsJackpotIconOnLastReel(viewReels));
            Assert.True(helper.IsJackpotIcon(23));
        }
    }
}
