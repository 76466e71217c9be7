/*
 * Right slot's info panel: slot 1, right progressive ids, wild icon 18, mode 0.
 */
namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    internal class Slot214RightInfoPanelComponent : Slot214InfoPanelComponentBase
    {
        public Slot214RightInfoPanelComponent() : 
            base(1, Slot214Constants.RightProgressiveIds, 18, 0)
        {
        }
    }
}
