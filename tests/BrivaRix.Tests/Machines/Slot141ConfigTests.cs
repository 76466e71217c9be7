/*
 * Checks that Slot141Config takes its own keys and the shared slot-after-stop delay from JSON.
 * Unset values must keep their defaults: 2500 for the jackpot delay and eight coin multipliers.
 */
using Newtonsoft.Json.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;
using TelmeRia.Slot.Slot.Slot141;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot141ConfigTests
    {
        [Fact]
        public void Slot141ReadsItsOwnKeysAndKeepsSlot134sDefaultsForTheRest()
        {
            var config = new Slot141Config();
            config.Load(JObject.Parse("{\"wildReelStopDelay\": 700, \"multipliers\": [2, 3, 5], \"slotAfterStopDelay\": 250}"));

            Assert.Equal(700, config.WildReelStopDelay);
            Assert.Equal(new[] { 2, 3, 5 }, config.Multipliers);
            Assert.Equal(250, config.SlotAfterStopDelay);
            Assert.Equal(2500, config.JackpotAnticipationReelStopDelay);
            Assert.Equal(8, config.CoinsMultipliers.Length);
        }

        [Fact]
        public void ARandomIconByAmountStaysWithinTheAmountFromTheFirstIcon()
        {
            // Repeated because the result is random; first icon 7 with amount 6 gives the range 7
            // to 12 inclusive.
            for (var i = 0; i < 200; i++)
            {
                Assert.InRange(RandomIconHelper.GetRandomIconByAmount(7, 6), 7, 12);
            }
        }
    }
}
