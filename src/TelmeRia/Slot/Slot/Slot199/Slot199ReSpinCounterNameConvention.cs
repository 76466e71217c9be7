/*
 * Supplies the node names and the show and hide state names for the re-spin counter panel.
 */
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199ReSpinCounterNameConvention : IRespinCounterNameConvention
    {
        public string PanelName => "respin_panel";
        public string CounterTextName => "respins_counter";

        public string PanelShowState => "show_anim";
        public string PanelHideState => "hide_anim";
    }
}
