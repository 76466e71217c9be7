using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.End.V3;

namespace TelmeRia.Shared.Slot.RespinsSlot.End.Popups
{
    /// <summary>
    /// Shows the respins end popup with the respins win, and completes when it closes.
    /// </summary>
    public class ReSpinsEndPopupController : ReSpinsPopupController<EndReSpinPopup>
    {
        private readonly EndReSpinDto _dto;

        public ReSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, EndReSpinDto dto)
            : base(slotUiControlFactory, stageHolder)
        {
            _dto = dto;
        }

        protected override void CustomizePopup(EndReSpinPopup popup)
        {
            popup.Init(_dto.WinAmount);
        }
    }
}
