/*
 * Reuses the respin panel controller for the free-spins panel and only supplies other names for
 * the panel and counter nodes.
 */
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot253.FreeSpins
{
    internal class Slot253FreeSpinsPanelController : Slot253RespinPanelController
    {
        protected override string PanelName => "freespin_panel";
        protected override string CounterName => "freespin_count";

        public Slot253FreeSpinsPanelController(ISlotSceneProvider provider) : base(provider)
        {
        }
    }
}
