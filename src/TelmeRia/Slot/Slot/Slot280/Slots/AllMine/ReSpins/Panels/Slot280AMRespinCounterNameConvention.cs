/*
 * Supplies the fixed scene names of the re-spin counter panel and its text, and the states that
 * show and hide it.
 */
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins.Panels
{
    public class Slot280AMRespinCounterNameConvention: IRespinCounterNameConvention
    {
        public string PanelName => "respin_panel_3";
        public string CounterTextName => "respin_txt";
        public string PanelShowState => "show";
        public string PanelHideState => "default";
    }
}
