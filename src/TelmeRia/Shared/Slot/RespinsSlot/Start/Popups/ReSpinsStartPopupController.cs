using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;

namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Popups
{
    /// <summary>
    /// Shows the respins start popup with the dto's respins and start state, and completes when it closes.
    /// </summary>
    public class ReSpinsStartPopupController : ReSpinsPopupController<StartReSpinPopup>
    {
        private readonly StartReSpinDto _dto;

        public ReSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, StartReSpinDto dto)
            : base(slotUiControlFactory, stageHolder)
        {
            _dto = dto;
        }

        protected override void CustomizePopup(StartReSpinPopup popup)
        {
            popup.Init(_dto.MaxReSpinAmount, _dto.CurrentReSpins);
            if (!string.IsNullOrEmpty(_dto.StartState))
                popup.SetStartState(_dto.StartState);
        }
    }
}
