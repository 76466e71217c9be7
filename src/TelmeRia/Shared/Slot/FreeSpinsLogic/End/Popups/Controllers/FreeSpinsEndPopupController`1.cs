using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers
{
    /// <summary>
    /// Shows the end of free spins popup TPopup filled from the data (spins, coins won, the win state
    /// when something was won and the lose state otherwise) and completes when it closes.
    /// </summary>
    public class FreeSpinsEndPopupController<TPopup> : ControllerWithResultBase where TPopup : EndFreeSpinsPopupBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        private TPopup _popup;

        public FreeSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, EndFreeSpinDto freeSpinDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            FreeSpinDto = freeSpinDto;
        }

        protected EndFreeSpinDto FreeSpinDto { get; }

        /// <summary>
        /// A cancelled stage leaves the popup null, and OnStart then completes without showing it.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<TPopup>(_stageHolder.CurrentStage.StageCancellationToken);
                CustomizePopup(_popup);
            }
            catch (OperationCanceledException) { }
        }

        protected virtual void CustomizePopup(TPopup popup)
        {
            popup.SetFreeSpinCount(FreeSpinDto.TotalFreeSpins);
            popup.SetWinAmount(FreeSpinDto.FreeSpinsAmount);
            if (FreeSpinDto.FreeSpinsAmount > 0)
                popup.ShowWinState();
            else
                popup.ShowLoseState();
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
