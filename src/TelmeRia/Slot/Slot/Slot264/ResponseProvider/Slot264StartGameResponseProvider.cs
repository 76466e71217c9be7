/*
 * Builds the start-game response as the base provider does. When a respin round is pending, it
 * then replaces every initial reel cell with the empty icon id given at construction.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot93;

namespace TelmeRia.Slot.Slot.Slot264.ResponseProvider
{
    public class Slot264StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly int _emptyIconId;

        public Slot264StartGameResponseProvider(int emptyIconId)
        {
            _emptyIconId = emptyIconId;
        }

        public override TelmeRia.Core.ReelNetAPI.StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var startGameResponse = base.ConvertObject(gameResponse);
            // A ReSpinCount of zero means no respins are pending, so the base initial reels are
            // returned unchanged.
            if (startGameResponse.SpinResponse.ReSpinCount == 0)
                return startGameResponse;

            // The cells are filled in the transposed layout, and the result is transposed back
            // before it is assigned, so InitialReels keeps its original orientation.
            var initialReels = startGameResponse.InitialReels.Transpose();

            for (var reelIndex = 0; reelIndex < initialReels.Count; reelIndex++)
            for (var lineIndex = 0; lineIndex < initialReels[reelIndex].Count; lineIndex++)
                initialReels[reelIndex][lineIndex] = _emptyIconId;

            startGameResponse.InitialReels = initialReels.Transpose();
            return startGameResponse;
        }
    }
}
