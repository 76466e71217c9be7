using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// The slot modes of slot 262 and the engines each mode turns on.
    /// </summary>
    public class Slot262SwitcherConfig : ISlotSwitchEngineConfig
    {
        public int RegularSlotMode { get; set; }

        public int FreeSpinSlotMode { get; set; }

        public int RespinSlotMode { get; set; }

        public IDictionary<int, IList<int>> SlotModeEngineIndexes { get; set; } = new Dictionary<int, IList<int>>();

        /// <summary>
        /// Throws if the mode has no entry in the map.
        /// </summary>
        public IList<int> GetModeEngineIndexes(int mode)
        {
            return SlotModeEngineIndexes[mode];
        }
    }
}
