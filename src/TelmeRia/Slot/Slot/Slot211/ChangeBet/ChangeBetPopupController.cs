/*
 * Controller that creates the change-bet popup during async initialization. When started, it shows
 * the popup modally on the current stage and completes with the popup's bool result. Both steps
 * use the current stage's cancellation token.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.BlockingAction;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot211.ChangeBet
{
    public class ChangeBetPopupController : ControllerWithResultBase<bool>
    {

        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        private ChangeBetPopup _popup;
        
        public ChangeBetPopupController(SlotUiControlFactory slotUiControlFactory,
            IStageHolder stageHolder)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
        }

        protected override async Task OnInitializeAsync()
        {
            // If the stage is cancelled while the popup is loading, the cancellation is swallowed,
            // initialization ends quietly and _popup is not assigned.
            try
            {
                var ct = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<ChangeBetPopup>(ct);
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override async void OnStart()
        {
            var currentStage = _stageHolder.CurrentStage;
            // Complete runs only after the modal popup closes, so the controller's result is the
            // button the player chose.
            Complete(await currentStage.Screen.ShowModalPopupV3Async(_popup, currentStage.StageCancellationToken));
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
