/*
 * Left slot's info panel: slot 0, left progressive ids, wild icon 14, mode 1.
 */
namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214LeftInfoPanelComponent : Slot214InfoPanelComponentBase
    {
        public Slot214LeftInfoPanelComponent() : 
            base(0, Slot214Constants.LeftProgressiveIds, 14, 1)
        {
        }
    }
}
