/*
 * Free-spins start popup controller that leaves all behaviour to its base class and only chooses,
 * through SetPopupShowState, to show the popup in its default state.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers
{
    public class FreeSpinsStartPopupController : FreeSpinsStartPopupControllerBase
    {
        public FreeSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory,
            IStageHolder stageHolder,
            FreeSpinStartDto startFreeSpinDto) :
            base(slotUiControlFactory, stageHolder, startFreeSpinDto)
        {
        }

        protected override void SetPopupShowState()
        {
            Popup.ShowDefaultState();
        }
    }
}
