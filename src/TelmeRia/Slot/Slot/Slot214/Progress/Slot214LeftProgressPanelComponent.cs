/*
 * Left slot's progress panels: slot 0, left progressive ids, and a LeftIconFilter built with 5.
 */
namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214LeftProgressPanelComponent : Slot214ProgressPanelComponentBase
    {
        public Slot214LeftProgressPanelComponent(Slot214Config slotConfig) : base(0, 
            Slot214Constants.LeftProgressiveIds, new LeftIconFilter(5), slotConfig)
        {
        }
    }
}
