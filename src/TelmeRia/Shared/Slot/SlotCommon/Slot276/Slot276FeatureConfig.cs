namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// A character's feature: its id and how many spins it lasts.
    /// </summary>
    public class Slot276FeatureConfig : ISlot276FeatureConfig
    {
        public int FeatureId { get; set; }

        public int TotalFeatureSpinsAmount { get; set; }
    }
}
