using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot93;
using TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Provider;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider
{
    public class Slot252StartGameResponseProvider : TelmeRia.Slot.ReelNetAPI.Providers.StartGameResponseProvider
    {
        private readonly ISlot252ReelModifierProvider _reelModifierProvider;

        public Slot252StartGameResponseProvider(ISlot252ReelModifierProvider reelModifierProvider)
        {
            _reelModifierProvider = reelModifierProvider;
        }

        public override TelmeRia.Core.ReelNetAPI.StartGameResponse ConvertObject(
            Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var startGameResponse = base.ConvertObject(gameResponse);

            // The modifiers work on flipped reels, so they are flipped before modification.
            var flippedReels = startGameResponse.InitialReels.Transpose();

            _reelModifierProvider
                .GetModifier(startGameResponse.SpinResponse)
                .Modify(flippedReels);

            //For this game we should flip array back after modify. 
            //After that we will flip it AGAIN, 'cause another provider will think that this array is not flipped
            startGameResponse.InitialReels = flippedReels.Transpose();

            return startGameResponse;
        }
    }
}
