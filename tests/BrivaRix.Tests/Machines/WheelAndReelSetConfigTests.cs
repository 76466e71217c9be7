/*
 * Loads Slot240 and Slot231 configs from JSON through Load and checks how their fields are filled.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot240;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class WheelAndReelSetConfigTests
    {
        [Fact]
        public void Slot240ReelSetWrittenByLinesIsGivenReelByReel()
        {
            var config = new Slot240Config();

            // The set is written as two lines of three icons, so GetTransposedReels gives three
            // reels of two: reel 0 takes the first icon of each line, [1, 4], and reel 2 takes the
            // last, [3, 6].
            config.Load(JObject.Parse(@"{ ""reelSets"": [ { ""SetId"": 3, ""Lines"": [ [1, 2, 3], [4, 5, 6] ] } ] }"));

            var reels = config.Sets[0].GetTransposedReels();
            Assert.Equal(3, config.Sets[0].SetId);
            Assert.Equal(new List<int> { 1, 4 }, reels[0]);
            Assert.Equal(new List<int> { 3, 6 }, reels[2]);
        }

        [Fact]
        public void Slot231WheelsComeInOrderAndAMissingKeyKeepsItsEmptySetting()
        {
            var config = new Slot231Config();

            // The second wheel has no RotationFrequency, and no FirstWheelPrizeId appears
            // anywhere, which the last assertion expects to read back as 0.
            config.Load(JObject.Parse(@"{ ""wheels"": [ { ""SectorsCount"": 8, ""RotationFrequency"": 1.5 }, { ""SectorsCount"": 12 } ] }"));

            Assert.Equal(8, config.Wheels[0].SectorsCount);
            Assert.Equal(1.5f, config.Wheels[0].RotationFrequency);
            Assert.Equal(12, config.Wheels[1].SectorsCount);
            Assert.Equal(0, config.FirstWheelPrizeId);
        }
    }
}
