namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The hunter's feature: his scatter icon and the wait after he fires.
    /// </summary>
    public class Slot276HunterConfig : Slot276FeatureConfig, ISlot276HunterConfig
    {
        public int HunterScatterId { get; set; }

        public int DelayAfterHunterFired { get; set; }
    }
}
