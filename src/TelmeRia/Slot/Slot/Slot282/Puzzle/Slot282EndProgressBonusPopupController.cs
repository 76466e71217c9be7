/*
 * Controller that shows the end-of-progress bonus popup with its win amount and then completes
 * with Unit.Nothing. OnInitializeAsync creates the popup and sets the amount from the DTO. OnStart
 * shows the popup modally and completes afterwards. If creation is cancelled, _popup stays null;
 * OnStart then returns early, and disposal skips the popup.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    public class Slot282EndProgressBonusPopupController : ControllerWithResultBase
    {
        private readonly IStageHolder _stageHolder;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly Slot282EndProgressBonusDto _endProgressBonusDto;

        private Slot282EndProgressBonusPopup _popup;

        public Slot282EndProgressBonusPopupController(
            IStageHolder stageHolder,
            SlotUiControlFactory slotUiControlFactory,
            Slot282EndProgressBonusDto endProgressBonusDto)
        {
            _stageHolder = stageHolder;
            _slotUiControlFactory = slotUiControlFactory;
            _endProgressBonusDto = endProgressBonusDto;
        }

        protected override async Task OnInitializeAsync()
        {
            // The token belongs to the stage current at initialization. Cancelling that stage
            // aborts the creation, and the exception is swallowed here.
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            try
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot282EndProgressBonusPopup>(token);
                _popup.SetWinAmount(_endProgressBonusDto.WinAmount);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// As an async void override, OnStart returns to its caller at the first await. The result
        /// arrives later through Complete.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();
            // A null popup means creation was cancelled in OnInitializeAsync, so there is nothing
            // to show.
            if (_popup == null)
            {
                return;
            }

            try
            {
                // Stage and token are read again here, so they belong to the stage current at
                // start, which can differ from the one used during initialization.
                var token = _stageHolder.CurrentStage.StageCancellationToken;
                var stage = _stageHolder.CurrentStage;
                await stage.Screen.ShowModalPopupV3Async(_popup, token);
            }
            catch (OperationCanceledException)
            {
            }

            // Runs after the modal popup finishes or its showing is cancelled, so the caller
            // waiting for the result is always released.
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The null-conditional covers the case where popup creation was cancelled.
            _popup?.Dispose();
        }
    }
}
