namespace TelmeRia.Shared.Slot.SlotCommon
{
    /// <summary>
    /// An icon to put on the reels in place of the one there: reel, line and icon id, and the
    /// cell's position counted row by row (line * reelCount + reel).
    /// </summary>
    public class ReplaceableIcon
    {
        public int ReelId { get; }
        public int LineId { get; }
        public int IconId { get; }
        public int Position { get; }

        public ReplaceableIcon(int reel, int line, int iconId, int reelCount)
        {
            ReelId = reel;
            LineId = line;
            IconId = iconId;
            Position = line * reelCount + reel;
        }
    }
}
