namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The wolf man's feature: the wait between two multipliers.
    /// </summary>
    public class Slot276WolfManConfig : Slot276FeatureConfig, ISlot276WolfManConfig
    {
        public int DelayBetweenMultipliers { get; set; }
    }
}
