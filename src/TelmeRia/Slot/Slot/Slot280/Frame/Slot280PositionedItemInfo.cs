using Monosyne;

namespace TelmeRia.Slot.Slot.Slot280.Frame
{
    /// <summary>
    /// An item placed over the reels: its id, the reel and line of its top-left cell, and how many
    /// reels and lines it covers.
    /// </summary>
    public class Slot280PositionedItemInfo
    {
        public int ItemId { get; set; }
        public Point Position { get; set; }
        public Size Size { get; set; }
    }
}
