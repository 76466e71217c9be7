using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers
{
    /// <summary>
    /// The start popup opened once the slot's dynamic assets (its particles) are preloaded: the same
    /// popup and states as the default one, whose particle effects then come from those assets.
    /// </summary>
    public class FreeSpinsStartPopupDynamicAssetsController : FreeSpinsStartPopupController
    {
        public FreeSpinsStartPopupDynamicAssetsController(SlotUiControlFactory slotUiControlFactory,
            IStageHolder stageHolder,
            FreeSpinStartDto startFreeSpinDto) :
            base(slotUiControlFactory, stageHolder, startFreeSpinDto)
        {
        }
    }
}
