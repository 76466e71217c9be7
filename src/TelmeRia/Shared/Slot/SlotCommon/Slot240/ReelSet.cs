using System.Collections.Generic;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot240
{
    /// <summary>
    /// One reel set of slot 240, picked by its id for the free spins: its icons written line by
    /// line, given to the icon enumerator reel by reel.
    /// </summary>
    public class ReelSet
    {
        public int SetId { get; set; }

        public List<List<int>> Lines { get; set; } = new List<List<int>>();

        public List<List<int>> GetTransposedReels()
        {
            return Lines.Transpose();
        }
    }
}
