/*
 * Reuses the Slot253 respin panel controller as it is, changing only PanelName to respin_panel_4.
 * The scene provider is passed straight to the base.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.Respin;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.ReSpins.Panels
{
    internal class Slot280VFRespinPanelController : Slot253RespinPanelController
    {
        protected override string PanelName => "respin_panel_4";

        public Slot280VFRespinPanelController(ISlotSceneProvider slotSceneProvider) 
            : base(slotSceneProvider)
        {
        }
    }
}
