/*
 * Creates, fills and shows the Slot256 jackpot popup, then finishes once the popup has been
 * dismissed. OnInitializeAsync builds the popup through the UI factory using the current stage's
 * token, loads the win amount, jackpot id and multiplier from the parameters, and calls Show.
 * OnStart then displays the popup modally on the stage's screen. Cancellation is swallowed in both
 * steps.
 */
using Monosyne;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot256.Jackpot;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256JackpotPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly Slot256JackpotPopupParameters _parameters;

        private Slot256JackpotPopup _popup;

        public Slot256JackpotPopupController(SlotUiControlFactory controlFactory, IStageHolder stageHolder, Slot256JackpotPopupParameters parameters)
        {
            _controlFactory = controlFactory;
            _stageHolder = stageHolder;
            _parameters = parameters;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // The token comes from whichever stage is current during initialization. If it is
                // cancelled while the popup is being created, the exception skips SetData and
                // Show.
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _controlFactory.CreateAndInitializeAsync<Slot256JackpotPopup>(cancellationToken);

                _popup.SetData(_parameters.WinAmount, _parameters.JackpotId, _parameters.Multiplier);
                _popup.Show();
            }
            catch (System.OperationCanceledException) { }
        }

        /// <summary>
        /// Completes only after the modal popup closes or its showing is cancelled, so callers wait
        /// for the player to dismiss it.
        /// </summary>
        protected override async void OnStart()
        {
            // The stage is read once, so the screen and the token both come from the same stage.
            var stage = _stageHolder.CurrentStage;

            try
            {
                await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
            }
            catch (System.OperationCanceledException) { }

            // This call is outside the try block, so completion with Unit.Nothing happens whether
            // the modal closed normally or was cancelled.
            Complete(Unit.Nothing);
        }

        protected override void OnStop() { }

        protected override void OnDispose() { }
    }
}
