namespace TelmeRia.Slot.Common.SuperStack
{
    /// <summary>
    /// An icon on the visible reels and the cell it stands in.
    /// </summary>
    public class IconInfo
    {
        public int ReelId { get; }

        public int RowId { get; }

        public int IconId { get; }

        public IconInfo(int reelId, int rowId, int iconId)
        {
            ReelId = reelId;
            RowId = rowId;
            IconId = iconId;
        }
    }
}
