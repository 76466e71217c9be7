/*
 * Checks that RewardWithCrossout writes the plain and multiplied reward texts and calls either the
 * multiplier or the default state callback depending on the multiplier passed.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;

namespace BrivaRix.Tests.Zalvetia
{
    public class RewardWithCrossoutTests
    {
        [Fact]
        public void AMultiplierAboveOneShowsTheMultipliedRewardAndOneOrLessThePlainOne()
        {
            var game = new Game();
            var reward = new BitmapTextNode(game);
            var multiplied = new BitmapTextNode(game);
            var states = new List<string>();
            var row = new RewardWithCrossout(reward, multiplied, new NinePatchNode(game),
                () => states.Add("default"), () => states.Add("multiplier"));

            row.SetReward(999, 1.5);
            Assert.Equal("999", reward.TextRenderer.Text);
            // 999 × 1.5 = 1498.5 and the text is 1,498, so the fraction is dropped and thousands
            // get a comma separator.
            Assert.Equal("1,498", multiplied.TextRenderer.Text);

            row.SetReward(1000, 1);
            Assert.Equal("1,000", reward.TextRenderer.Text);
            // A multiplier of exactly 1 already counts as the default state.
            Assert.Equal(new[] {"multiplier", "default"}, states);
        }
    }
}
