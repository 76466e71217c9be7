using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.End.V3;

namespace TelmeRia.Shared.Slot.RespinsSlot.End.Popups
{
    /// <summary>
    /// Shows the respins end popup with the respins win, and completes when it closes.
    /// </summary>
    public class ReSpinsEndPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly EndReSpinDto _dto;

        private EndReSpinPopup _popup;

        public ReSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, EndReSpinDto dto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _dto = dto;
        }

        /// <summary>
        /// A cancelled stage leaves the popup null, and OnStart then completes without showing it.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<EndReSpinPopup>(_stageHolder.CurrentStage.StageCancellationToken);
                _popup.Init(_dto.WinAmount);
            }
            catch (OperationCanceledException) { }
        }

        protected override async void OnStart()
        {
            try
            {
                if (_popup != null)
                {
                    var stage = _stageHolder.CurrentStage;
                    await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                Complete(Unit.Nothing);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _popup?.Dispose();
        }
    }
}
