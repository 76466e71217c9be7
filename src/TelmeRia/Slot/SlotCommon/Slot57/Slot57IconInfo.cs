namespace TelmeRia.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// One win position of the free fall board, as Slot57FreeFallActionPlanBuilder.CreateIconInfo splits it:
    /// the flat index, its reel and row, and the symbol shown there.
    /// </summary>
    public class Slot57IconInfo
    {
        public int Index { get; set; }
        public int ReelId { get; set; }
        public int LineId { get; set; }
        public int DrawId { get; set; }
    }
}
