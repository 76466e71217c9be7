/*
 * Supplies the fixed scene node names and panel state names that a respin counter uses to find the
 * respin panel and its counter text, and to show or hide the panel.
 */
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot190.RespinCounter
{
    public class Slot190RespinCounterNameCounvention : IRespinCounterNameConvention
    {
        public string PanelName
        {
            get { return "respin_panel"; }
        }

        public string CounterTextName
        {
            get { return "respin_txt"; }
        }

        public string PanelShowState
        {
            get { return "show"; }
        }

        public string PanelHideState
        {
            get { return "default"; }
        }
    }
}
