using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// The slot modes slot 287 switches between.
    /// </summary>
    public class Slot287SwitcherConfig : ISlotSwitcherConfig
    {
        public int RegularSlotMode { get; set; }
        public int FreeSpinSlotMode { get; set; }
        public int RespinSlotMode { get; set; }
    }
}
