using TelmeRia.Slot.SlotCommon.Slot237;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest
{
    /// <summary>
    /// The chest of slot 273: slot 237's chest settings, the reel shadow node, the sound of a
    /// flying object and the wait before the chest is reset.
    /// </summary>
    public class Slot273ChestConfig : Slot237ChestConfig, ISlot273ChestConfig
    {
        public string ReelShadowName { get; set; }

        public string FlySoundName { get; set; }

        public int DelayBeforeReset { get; set; }
    }
}
