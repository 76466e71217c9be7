/*
 * Drives the end-of-free-spins popup as a controller with a result. OnInitializeAsync creates the
 * popup under the current stage's cancellation token and fills it from the DTO. OnStart then shows
 * it modally and completes with Unit.Nothing, and OnDispose disposes it. Cancellation during
 * initialization is swallowed, which can leave _popup unset; OnStart and OnDispose both check for
 * that.
 */
using System.Threading.Tasks;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Popups
{
    internal class Slot272FreeSpinsEndPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly Slot272EndFreeSpinDto _freeSpinDto;
        private Slot272EndFreeSpinsPopup _popup;

        public Slot272FreeSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot272EndFreeSpinDto freeSpinDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _freeSpinDto = freeSpinDto;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // The current stage's token is read when initialization runs, so a stage change
                // afterwards does not affect this creation.
                var token = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot272EndFreeSpinsPopup>(token);
                _popup.ThrowCanceledIfNull();
                _popup.SetFreeSpinCount(_freeSpinDto.TotalFreeSpins);
                _popup.SetWinAmount(_freeSpinDto.FreeSpinsAmount);

                // Win or lose depends on the amount alone: 0 gives the lose state even when spins
                // were played. The chosen method is not awaited because it is async void.
                if(_freeSpinDto.FreeSpinsAmount > 0)
                {
                    _popup.ShowWinState();
                }
                else
                {
                    _popup.ShowLoseState();
                }
                _popup.SetLeaderBoardActive(_freeSpinDto.IsLeaderBoardActive);
                _popup.SetKilledMonstersCount(_freeSpinDto.KilledMonstersCount);
            }
            catch(System.OperationCanceledException) { }
        }

        /// <summary>
        /// Completes even when the popup was never created or its showing is cancelled, so the flow
        /// continues after a cancelled initialization.
        /// </summary>
        protected override async void OnStart()
        {
            if(_popup != null)
            {
                var stage = _stageHolder.CurrentStage;
                try
                {
                    await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
                }
                catch(System.OperationCanceledException) { }
            }
            Complete(Monosyne.Unit.Nothing);
        }

        protected override void OnStop() { }

        protected override void OnDispose()
        {
            // The null-conditional is needed because initialization may have been cancelled before
            // any popup was assigned.
            _popup?.Dispose();
        }
    }
}
