using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Popups.MegaWin;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot
{
    /// <summary>
    /// Shows a respins popup TPopup (start, end, info) modally on the slot's stage, filled by
    /// CustomizePopup, and completes when it closes.
    /// </summary>
    public class ReSpinsPopupController<TPopup> : ShowExtraWinPopupController<TPopup> where TPopup : PopupV3Layout<Unit>
    {
        public ReSpinsPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder)
            : base(slotUiControlFactory, stageHolder)
        {
        }

        protected override Task ShowAsync(IViewContext screen, TPopup popup, CancellationToken cancellationToken)
        {
            return screen.ShowModalPopupV3Async(popup, cancellationToken);
        }
    }
}
