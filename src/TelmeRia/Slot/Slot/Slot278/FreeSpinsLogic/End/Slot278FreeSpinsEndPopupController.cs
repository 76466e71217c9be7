/*
 * Controller that creates, fills and shows the free-spins end popup, then reports completion with
 * an empty result. Initialization creates the popup under the current stage's cancellation token.
 * It pushes the DTO's spin count, win amount, remaining progress and denomination flag, then picks
 * one of four display states. Start shows the popup as a modal and calls Complete once it closes
 * or is cancelled, and dispose releases the popup.
 */
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End
{
    public class Slot278FreeSpinsEndPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IStageHolder _stageHolder;
        private readonly Slot278FreeSpinsEndDto _dto;

        private Slot278FreeSpinsEndPopup _popup;

        public Slot278FreeSpinsEndPopupController(SlotUiControlFactory uiControlFactory, IStageHolder stageHolder, Slot278FreeSpinsEndDto dto)
        {
            _uiControlFactory = uiControlFactory;
            _stageHolder = stageHolder;
            _dto = dto;
        }

        protected override async Task OnInitializeAsync()
        {
            // The stage token ties popup creation to the current stage, so leaving the stage
            // cancels creation.
            var ct = _stageHolder.CurrentStage.StageCancellationToken;
            _popup = await _uiControlFactory.CreateAndInitializeAsync<Slot278FreeSpinsEndPopup>(ct);
            // Throws a cancellation when creation produced no popup, so the setters below never
            // run on null.
            Utils.ThrowCanceledIfNull(_popup);

            _popup.SetFreeSpinCount(_dto.TotalFreeSpins);
            _popup.SetWinAmount(_dto.FreeSpinsAmount);
            _popup.SetProgressRemaining(_dto.ProgressRemaining);
            _popup.SetDenominationEnabled(_dto.IsDenominationEnabled);
            var superFs = _dto.IsSuperFreeSpins;

            // The state depends on the win amount and the super flag. A positive amount with super
            // gives "win_super" and without super gives the standard win state. An amount of zero
            // or less with super gives "lose_super" and without super gives the standard lose
            // state.
            if (_dto.FreeSpinsAmount > 0)
            {
                if (superFs)
                {
                    _popup.ShowCustomState("win_super");
                }
                else
                {
                    _popup.ShowWinState();
                }
            }
            else
            {
                if (superFs)
                {
                    _popup.ShowCustomState("lose_super");
                }
                else
                {
                    _popup.ShowLoseState();
                }
            }
        }

        /// <summary>
        /// Returns early when initialization left no popup; Complete is called only after the modal
        /// closes or its showing is cancelled.
        /// </summary>
        protected override async void OnStart()
        {
            if (_popup == null)
            {
                return;
            }

            var currentStage = _stageHolder.CurrentStage;
            try
            {
                // Only OperationCanceledException is caught here, so a cancelled stage still
                // reaches Complete, while any other exception leaves this method before Complete.
                await currentStage.Screen.ShowModalPopupV3Async(_popup, currentStage.StageCancellationToken);
            }
            catch (System.OperationCanceledException)
            {
            }

            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The popup is null when initialization was cancelled before it was created, hence the
            // null-conditional.
            _popup?.Dispose();
        }
    }
}
