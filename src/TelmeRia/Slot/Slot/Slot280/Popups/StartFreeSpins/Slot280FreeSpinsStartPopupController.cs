/*
 * Prepares a free-spins start popup, fills it with the spin count and game mode from the DTO, then
 * shows it as a modal and completes once the modal is gone. OnInitializeAsync creates the popup
 * into _popup, OnStart shows it only when that field is set, and OnDispose disposes it, so the
 * three steps share that one field. Both async steps use the current stage's cancellation token
 * and swallow cancellation instead of passing it up.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins
{
    internal class Slot280FreeSpinsStartPopupController : ControllerWithResultBase
    {
        protected readonly SlotUiControlFactory _slotUiControlFactory;

        private readonly IStageHolder _stageHolder;
        private readonly Slot280StartFreeSpinDto _freeSpinDto;
        private Slot280StartFreeSpinsPopup _popup;

        public Slot280FreeSpinsStartPopupController(
            SlotUiControlFactory slotUiControlFactory,
            IStageHolder stageHolder,
            Slot280StartFreeSpinDto freeSpinDto
            )
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _freeSpinDto = freeSpinDto;
        }

        /// <summary>
        /// Has to finish before OnStart for the popup to be shown at all. If creation is cancelled,
        /// _popup stays null and none of the setters below run.
        /// </summary>
        protected override async Task OnInitializeAsync()
        {
            try
            {
                var token = _stageHolder.CurrentStage.StageCancellationToken;
                
                _popup = await CreatePopupAsync(token);

                Utils.ThrowCanceledIfNull(_popup);

                // The count, the mode and then the show state are all set before the popup is
                // handed to the screen.
                _popup.SetFreeSpinCount(_freeSpinDto.FreeSpinsAmount);
                _popup.SetMode(_freeSpinDto.Mode);
                _popup.SetPopupShowState();
            }
            catch (OperationCanceledException)
            {
            }
        }
        
        /// <summary>
        /// This is async void, so an exception from showing the popup is not seen by the caller.
        /// Complete runs only after the modal closes or its showing is cancelled.
        /// </summary>
        protected override async void OnStart()
        {
            if (_popup != null)
            {
                var stage = _stageHolder.CurrentStage;
                try
                {
                    await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
            }

            Complete(Monosyne.Unit.Nothing);
        }

        /// <summary>
        /// Virtual, so a subclass can supply the popup another way. The default asks the UI factory
        /// to create and initialize it with the stage token.
        /// </summary>
        protected virtual Task<Slot280StartFreeSpinsPopup> CreatePopupAsync(CancellationToken token)
        {
            return _slotUiControlFactory.CreateAndInitializeAsync<Slot280StartFreeSpinsPopup>(token);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Null-conditional because initialization may have been cancelled before any popup
            // existed.
            _popup?.Dispose();
        }
    }
}
