namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel
{
    /// <summary>
    /// For one feature bet, the icon ids fake icons are drawn from: from the start id up to, not
    /// including, the end id.
    /// </summary>
    public class IconRandomRange
    {
        public int FeatureBetId { get; set; }

        public int StartFakeReelIconId { get; set; }

        public int EndFakeReelIconId { get; set; }
    }
}
