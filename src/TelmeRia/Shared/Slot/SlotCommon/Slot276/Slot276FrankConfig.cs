namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// Frank's feature: his icon and how many of them win.
    /// </summary>
    public class Slot276FrankConfig : Slot276FeatureConfig, ISlot276FrankConfig
    {
        public int FrankIconId { get; set; }

        public int MinIconCountForWin { get; set; }

        public int MaxIconCountForWin { get; set; }
    }
}
