using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;

namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Popups
{
    /// <summary>
    /// Shows the respins start popup with the dto's respins and states, and completes when it closes.
    /// </summary>
    public class ReSpinsStartPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly StartReSpinDto _dto;

        private StartReSpinPopup _popup;

        public ReSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, StartReSpinDto dto)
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
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<StartReSpinPopup>(_stageHolder.CurrentStage.StageCancellationToken);
                _popup.Init(_dto.MaxReSpinAmount, _dto.CurrentReSpins);
                if (!string.IsNullOrEmpty(_dto.StartState))
                    _popup.SetStartState(_dto.StartState);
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
