/*
 * Loads each machine config from JSON and checks that values present in the JSON replace the
 * defaults and that absent values keep them. Slot264 reads nested sections, and Slot260 reads flat
 * keys.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Components.LandingAnimator;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class MachineConfigTests
    {
        [Fact]
        public void Slot264ReadsTheSectionsGivenAndKeepsTheDefaultsOfTheOthers()
        {
            var config = new Slot264Config();

            // The dictionary keys are strings in JSON; the asserts read them back with int keys,
            // such as RespinEnginesStartIndexes[5].
            config.Load(JObject.Parse(@"{
                ""respins"": { ""RespinCounterUpdateDelay"": 400, ""RespinEnginesStartIndexes"": { ""2"": 0, ""5"": 10 } },
                ""switcher"": { ""RespinSlotMode"": 1, ""SlotModeEngineIndexes"": { ""1"": [2, 3, 4] } }
            }"));

            Assert.Equal(400, config.Respins.RespinCounterUpdateDelay);
            Assert.Equal(10, config.Respins.RespinEnginesStartIndexes[5]);
            // RespinSlotMode 1 selects the engine list under key "1", which is [2, 3, 4].
            Assert.Equal(new[] { 2, 3, 4 }, config.Switcher.GetModeEngineIndexes(config.Switcher.RespinSlotMode));
            // The JSON has no regular or scatter section, so these are the defaults.
            Assert.Equal(5, config.Regular.ReelCount);
            Assert.Equal(3, config.ScatterWinConfig.MinIconsToWin);
        }

        [Fact]
        public void Slot260FlatConfigSetsWhatTheJsonHoldsOverItsDefaults()
        {
            var config = new Slot260Config();

            config.Load(JObject.Parse(@"{ ""ScatterId"": 12, ""LandingIcons"": { ""Scatter"": [12, 13] } }"));

            Assert.Equal(12, config.ScatterId);
            Assert.Equal(new[] { 12, 13 }, config.LandingIcons[LandingIconType.Scatter].ToArray());
            // ReelCount is absent from the JSON, so the default of 5 is expected to remain.
            Assert.Equal(5, config.ReelCount);
        }
    }
}
