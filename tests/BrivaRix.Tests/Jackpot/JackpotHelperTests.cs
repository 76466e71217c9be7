/*
 * Checks Slot134JackpotHelper's reel checks on a two-reel layout and the id it reports for the
 * first jackpot progressive state.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Slot.Slot134.Jackpot;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class JackpotHelperTests
    {
        [Fact]
        public void AReelHasAJackpotWhenOneOfItsIconsIsTheMachinesJackpotIcon()
        {
            IBaseJackpotHelper helper = new Slot134JackpotHelper();
            // Reel 0 holds 1 and 13, and reel 1 holds 2 and 3.
            var reels = new List<List<int>> {new List<int> {1, 13}, new List<int> {2, 3}};

            Assert.True(helper.IsJackpotIconOnReel(reels, 0));
            Assert.False(helper.IsJackpotIconOnReel(reels, 1));
            // Index 2 is past the last reel, and the test expects false rather than an exception.
            Assert.False(helper.IsJackpotIconOnReel(reels, 2));
            // The last reel is reel 1, which the test expects to count as having no jackpot icon.
            Assert.False(helper.IsJackpotIconOnLastReel(reels));
            Assert.Equal(1, helper.JackpotProgressiveStateStartId);
        }
    }
}
