/*
 * Right slot's progress panels: slot 1, right progressive ids, and a RightIconFilter built with 5.
 */
namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214RightProgressPanelComponent : Slot214ProgressPanelComponentBase
    {
        public Slot214RightProgressPanelComponent(Slot214Config slotConfig) : base(1, 
            Slot214Constants.RightProgressiveIds, new RightIconFilter(5), slotConfig)
        {
        }
    }
}
