/*
 * Extends the Slot237 chest config with a settable reel shadow name, fly sound name and reset
 * delay.
 */
using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest
{
    public interface ISlot273ChestConfig : ISlot237ChestConfig
    {
        string ReelShadowName { get; set; }
        string FlySoundName { get; set; }
        int DelayBeforeReset { get; set; }
    }
}
