/*
 * Builds the Slot283 end-of-free-spins popup, shows it modally and completes with Unit once it
 * closes or the stage is cancelled; the dto passed in supplies the counts shown.
 */
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Slot.Slot.Slot283.FreeSpins;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot283.Controllers
{
    public class Slot283FreeSpinsEndPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly EndFreeSpinDto _dto;
        private Slot283EndFreeSpinsPopup _popup;
        
        public Slot283FreeSpinsEndPopupController(SlotUiControlFactory uiControlFactory, IStageHolder stageHolder, EndFreeSpinDto dto)
        {
            _uiControlFactory = uiControlFactory;
            _stageHolder = stageHolder;
            _dto = dto;
        }

        protected override async Task OnInitializeAsync()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            // Created with the stage token, so leaving the stage can abort creation.
            _popup = await _uiControlFactory.CreateAndInitializeAsync<Slot283EndFreeSpinsPopup>(token);
            _popup.ThrowCanceledIfNull();
            var state = "show";
            // The popup opens in its "show" state with the mode id and both free spin counts.
            _popup.Init(state, _dto.FreeSpinModeId, _dto.TotalFreeSpins, _dto.FreeSpinsAmount);
        }

        protected override async void OnStart()
        {
            // If initialization left no popup, OnStart returns without calling Complete.
            if (_popup == null)
                return;
            var stage = _stageHolder.CurrentStage;
            try
            {
                await stage.Screen.ShowModalPopupV3Async<Monosyne.Unit>(_popup, stage.StageCancellationToken);
            }
            catch (System.OperationCanceledException)
            {
            }
            // Reached both on a normal close and on cancellation, because the catch swallows the
            // cancellation, so the waiting caller is released either way.
            Complete(Monosyne.Unit.Nothing);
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
