using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Controllers
{
    /// <summary>
    /// The re-trigger popup: the free spins start popup in its additional free spins state, with the
    /// spins the re-trigger adds.
    /// </summary>
    public class FreeSpinsReTriggerPopupController : FreeSpinsStartPopupControllerBase
    {
        public FreeSpinsReTriggerPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder,
            FreeSpinStartDto startFreeSpinDto)
            : base(slotUiControlFactory, stageHolder, startFreeSpinDto)
        {
        }

        protected override void SetPopupShowState()
        {
            Popup.ShowAdditionalFreeSpinsState();
        }
    }
}
