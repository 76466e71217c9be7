/*
 * Fixes the slot mode numbers the switcher uses: 0 for regular, 1 for free spins, -1 for respin.
 */
using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.Slot.Slot272.Config.Switcher
{
    public class Slot272SwitcherConfig : ISlotSwitcherConfig
    {
        public int RegularSlotMode { get; } = 0;
        public int FreeSpinSlotMode { get; } = 1;
        public int RespinSlotMode { get; } = -1;
    }
}
