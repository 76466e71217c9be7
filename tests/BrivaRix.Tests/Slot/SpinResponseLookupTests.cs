/*
 * Checks the SpinResponse lookups for bet, icon, denomination, random feature and game zone on one
 * filled response, plus two list helpers.
 */
using System.Collections.Generic;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class SpinResponseLookupTests
    {
        [Fact]
        public void ReadsBetIconZoneAndFeaturesFromTheResponse()
        {
            var response = new SpinResponse
            {
                Bet = new Bet { Id = 3, Value = 2 },
                LinesCount = 25,
                ViewReels = new List<List<int>> { new List<int> { 1, 2 }, new List<int> { 3, 4 }, new List<int> { 5, 6 } },
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage { TriggerType = "DENOMINATION_FEATURE", Values = new List<object> { 1, 4 } },
                    new FeatureMessage { TriggerType = "RANDOM_FEATURE", Values = new List<object> { "FreeSpins" } },
                },
            };

            // Bet value 2 × 25 lines = 50.
            Assert.Equal(50, response.GetTotalBet());
            // Line-major: with 3 reels, position 4 is reel 1, line 1.
            Assert.Equal(4, response.GetIconByPosition(4));
            // The denomination feature holds 1 and 4, and the last one is taken.
            Assert.Equal(4, response.GetLastDenomination());
            // The string FreeSpins maps to the enum value of that name.
            Assert.Equal(new[] { RandomFeatureType.FreeSpins }, response.GetRandomFeature());
            // No zone named: the caller's default stands.
            Assert.Equal(2, response.GetActiveGameZone(2));
            Assert.Equal(2, response.GetNextGameZoneFeature(2));
            Assert.True(new List<int> { 1, 7 }.HasIntersection(new[] { 7, 9 }));
            // The last element above 4 is 6, at index 2; an empty list gives -1.
            Assert.Equal(2, new List<int> { 5, 1, 6, 0 }.LastIndexOf(x => x > 4));
            Assert.Equal(-1, new List<int>().LastIndexOf(x => true));
        }
    }
}
