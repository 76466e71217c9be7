/*
 * Holds one history entry: its group and image URL, wild and inSequence flags, and its state as
 * CanFill, Done or Missed.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public class TtbHistoryItem
    {
        public TtbGroup group { get; set; }
        public string imageUrl { get; set; }
        public bool inSequence { get; set; }
        public TtbHistoryItemType itemType { get; set; }
        public bool wild { get; set; }
    }
}
