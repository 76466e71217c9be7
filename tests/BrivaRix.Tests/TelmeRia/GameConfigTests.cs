/*
 * Checks that Slot125Config reads its values from camel-case JSON keys and keeps its defaults for
 * anything it does not read.
 */
using Newtonsoft.Json.Linq;
using TelmeRia.Slot.Slot.Slot125.Config;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class GameConfigTests
    {
        [Fact]
        public void Slot125ConfigReadsItsIconListsAndTheJackpotTimings()
        {
            var config = new Slot125Config();
            config.Load(JObject.Parse("{\"jackpotShiftDuration\": 250, \"jackpotCountingDelta\": 40, \"regularIcons\": [1, 2, 3]}"));

            Assert.Equal(250, config.JackpotShiftDuration);
            Assert.Equal(40, config.JackpotCountingDelta);
            Assert.Equal(new[] { 1, 2, 3 }, config.RegularIcons);
        }

        [Fact]
        public void KeysMatchExactlyAndMissingOrNullValuesKeepTheDefaults()
        {
            var config = new Slot125Config();
            // The Pascal-case key does not match, and the explicit null is skipped rather than
            // read.
            config.Load(JObject.Parse("{\"JackpotShiftDuration\": 250, \"jackpotCountingDelta\": null}"));

            // 100 and 300 are the values the config starts with, and an absent icon list stays
            // null.
            Assert.Equal(100, config.JackpotShiftDuration);
            Assert.Equal(300, config.JackpotCountingDelta);
            Assert.Null(config.RegularIcons);
        }
    }
}
