using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Info.V3;

namespace TelmeRia.Shared.Slot.RespinsSlot.Info.Popups
{
    /// <summary>
    /// Shows the respins info popup, and completes when it closes.
    /// </summary>
    public class ReSpinsInfoPopupController : ReSpinsPopupController<InfoReSpinPopup>
    {
        public ReSpinsInfoPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
            : base(slotUiControlFactory, stageHolder)
        {
        }
    }
}
