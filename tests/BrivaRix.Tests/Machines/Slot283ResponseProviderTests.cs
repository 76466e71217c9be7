/*
 * Checks that the Slot283 spin response provider adds an external bonus game feature only when the
 * spin result is flagged as a bonus. A bonus spin must carry exactly one EXTERNAL_BONUS_GAME
 * feature whose single value is a MachineExternalBonusGame of type TonkyBonus, and a plain spin
 * must carry none.
 */
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using TelmeRia.Slot.Slot.Slot283.Bonus.ResponseModifier;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot283ResponseProviderTests
    {
        [Fact]
        public void OnlyABonusSpinCarriesTheTonkyBonusGame()
        {
            var provider = new Slot283SpinResponseProvider();

            var bonus = provider.ConvertObject(new SpinGameResponse { spinResult = new SpinResult { bonus = true } });
            var plain = provider.ConvertObject(new SpinGameResponse { spinResult = new SpinResult() });

            var feature = Assert.Single(bonus.Features, f => f.TriggerType == "EXTERNAL_BONUS_GAME");
            Assert.Equal("TonkyBonus", Assert.IsType<MachineExternalBonusGame>(Assert.Single(feature.Values)).GameType);
            Assert.DoesNotContain(plain.Features, f => f.TriggerType == "EXTERNAL_BONUS_GAME");
        }
    }
}
