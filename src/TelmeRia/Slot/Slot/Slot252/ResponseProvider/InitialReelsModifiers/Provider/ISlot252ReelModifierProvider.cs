/*
 * Maps a spin response to the view reels modifier that applies to it.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Provider
{
    public interface ISlot252ReelModifierProvider
    {
        IViewReelsModifier GetModifier(SpinResponse response);
    }
}
