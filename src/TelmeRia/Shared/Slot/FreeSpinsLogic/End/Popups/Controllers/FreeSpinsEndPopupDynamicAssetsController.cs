using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers
{
    /// <summary>
    /// The end popup opened once the slot's dynamic assets (its particles) are preloaded: the same
    /// popup and states as the default one, whose particle effects then come from those assets.
    /// </summary>
    public class FreeSpinsEndPopupDynamicAssetsController : FreeSpinsEndPopupController
    {
        public FreeSpinsEndPopupDynamicAssetsController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, EndFreeSpinDto freeSpinDto)
            : base(slotUiControlFactory, stageHolder, freeSpinDto)
        {
        }
    }
}
