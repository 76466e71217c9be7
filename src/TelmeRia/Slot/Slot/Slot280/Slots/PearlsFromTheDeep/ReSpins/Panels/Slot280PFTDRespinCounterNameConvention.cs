/*
 * Reuses the Slot137 respin counter naming unchanged, except that the panel name is set to
 * respin_panel_2.
 */
using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.Panels
{
    public class Slot280PFTDRespinCounterNameConvention : Slot137RespinCounterNameConvention
    {
        public override string PanelName => "respin_panel_2";
    }
}
