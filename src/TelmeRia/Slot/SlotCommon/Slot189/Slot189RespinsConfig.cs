namespace TelmeRia.Slot.SlotCommon.Slot189
{
    /// <summary>
    /// The respins of slot 189: the pearls (white and black sticky ones; the black ones priced by
    /// their fake icons, by position), the dimmed icons the respin reels are filled with (the end
    /// id is exclusive), the progressive id and the delays, in milliseconds.
    /// </summary>
    public class Slot189RespinsConfig
    {
        public int[] Pearls { get; set; }
        public int[] WhitePearlStickyIconsIds { get; set; } = new int[0];
        public int[] BlackPearlStickyIconsIds { get; set; } = new int[0];
        public int[] BlackPearlFakePriceIconsIds { get; set; } = new int[0];
        public int DimmedIconStartId { get; set; }
        public int DimmedIconEndId { get; set; }
        public int ProgressiveId { get; set; }
        public int FreeSpinsStartDelay { get; set; }
        public int RespinCounterUpdateDelay { get; set; }
    }
}
