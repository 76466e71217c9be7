using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot135
{
    /// <summary>
    /// Slot135's rhombus (reels of 5, 4, 3, 4 and 5 rows) with five lines, the tallest reel's rows, and
    /// the common icons (wild 2, as Slot135Constants); separated resources, as Slot129 whose progress
    /// panel it shares.
    /// </summary>
    public class Slot135SlotParams : SeparatedResourceSlotParams
    {
        public Slot135SlotParams()
        {
            LineCount = 5;
        }
    }
}
