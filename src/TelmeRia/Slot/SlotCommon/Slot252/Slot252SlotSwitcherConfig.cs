using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// The slot modes of slot 252 and the engines each mode shows.
    /// </summary>
    public class Slot252SlotSwitcherConfig : ISlot252SlotSwitcherConfig
    {
        public int RegularSlotMode { get; set; }
        public int FreeSpinSlotMode { get; set; }
        public int RespinSlotMode { get; set; }
        public int RespinGiantReelSlotMode { get; set; }

        public IDictionary<int, IList<int>> SlotModeEngineIndexes { get; set; } = new Dictionary<int, IList<int>>();

        public IList<int> GetModeEngineIndexes(int mode)
        {
            return SlotModeEngineIndexes[mode];
        }
    }
}
