/*
 * Fixed mode layout: mode 0 (regular) uses engine 0 and mode 1 (respin) uses engines 1, 2 and 3.
 * FreeSpinSlotMode is never set, so it stays 0, the same value as the regular mode.
 */
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher;

public class Slot253SwitcherConfig : ISlotSwitchEngineConfig, ISlotSwitcherConfig
{
    public int RegularSlotMode { get; } = 0;
    
    public int RespinSlotMode { get; } = 1;
    
    public int FreeSpinSlotMode { get; }
    
    public IDictionary<int, IList<int>> SlotModeEngineIndexes { get; } = new Dictionary<int, IList<int>>()
    {
        {0, new List<int>(){ 0 }},
        {1, new List<int>(){ 1, 2, 3 }},
    };
    
    public IList<int> GetModeEngineIndexes(int mode)
    {
        // Throws KeyNotFoundException for any mode other than 0 or 1.
        return SlotModeEngineIndexes[mode];
    }
}
