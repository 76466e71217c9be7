/*
 * Declares the holder of the current Slot280 game mode, which can also map a spin response to a
 * mode.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

interface ISlot280SlotModeHolder
{
    Slot280GameMode CurrentMode { get; set; }
    int CurrentServerMode { get; }
    Slot280GameMode GetModeFromServerResponse(SpinResponse response);
}
