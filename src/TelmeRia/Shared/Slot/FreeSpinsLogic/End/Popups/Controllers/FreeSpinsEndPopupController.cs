/*
 * Fixes the generic end popup controller to the EndFreeSpinsPopup type and passes its factory,
 * stage holder and end data straight on. All of the popup's work is done by that base.
 */
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers
{
    /// <summary>
    /// Shows the slot's common end of free spins popup.
    /// </summary>
    public class FreeSpinsEndPopupController : FreeSpinsEndPopupController<EndFreeSpinsPopup>
    {
        public FreeSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, EndFreeSpinDto freeSpinDto)
            : base(slotUiControlFactory, stageHolder, freeSpinDto)
        {
        }
    }
}
