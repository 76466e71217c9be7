/*
 * Checks that a spin's nudging feature is parsed and then applied to the view reels, changing only
 * the reel it names.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot221;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot221NudgingTests
    {
        [Fact]
        public void NudgedReelsShowTheTopOfTheirNudgingIconsAndOtherReelsStay()
        {
            var response = new SpinResponse
            {
                ViewReels = new List<List<int>> { new List<int> { 1, 2, 3 }, new List<int> { 4, 5, 6 } },
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage
                    {
                        // The value below is parsed leniently by Json.NET, so its unquoted keys
                        // are accepted.
                        TriggerType = "NUDGING_FEATURE",
                        Values = new List<object> { JObject.Parse("{reelId:1,startPosition:5,endPosition:3,nudgingIcons:[7,8,9,4,5]}") }
                    }
                }
            };

            var item = Assert.Single(response.GetNudgingFeature());
            // The nudge runs from position 5 to position 3, a move of -2.
            Assert.Equal(-2, item.EndPosition - item.StartPosition);

            response.ApplyNudging();

            Assert.Equal(new List<int> { 1, 2, 3 }, response.ViewReels[0]);
            // Reel 1 now shows the first three nudging icons, 7, 8 and 9, in place of 4, 5 and 6.
            Assert.Equal(new List<int> { 7, 8, 9 }, response.ViewReels[1]);
        }
    }
}
