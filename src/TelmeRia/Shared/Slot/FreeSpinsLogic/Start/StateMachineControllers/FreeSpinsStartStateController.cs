/*
 * Hooks the start of free spins into the game state machine under the state name Scatter. On
 * entering the state it passes the current and previous spin responses to the validator to ask
 * whether free spins begin. If they do not, the state finishes at once; if they do, it runs the
 * start controller's popup task, tied to the current stage's cancellation token.
 */
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.StateMachineControllers
{
    public class FreeSpinsStartStateController : StateMachineStateControllerBase
    {
        private readonly IStageHolder _stageHolder;

        private readonly IResponseProvider<SpinResponse> _responseProvider;

        private readonly IFreeSpinStartController _startController;
        private readonly IFreeSpinStartValidator _freeSpinValidator;

        protected override string StateName => "Scatter";

        public FreeSpinsStartStateController(IStageHolder stageHolder,
            IResponseProvider<SpinResponse> responseProvider,
            IFreeSpinStartValidator freeSpinValidator,
            IFreeSpinStartController startController)
        {
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
            _freeSpinValidator = freeSpinValidator;
            _startController = startController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            var currentResponse = _responseProvider.Current;
            var previousResponse = _responseProvider.Previous;
            if (!_freeSpinValidator.IsStartFreeSpins(currentResponse, previousResponse))
            {
                // Zero-length action, so the state completes immediately without a popup.
                return new EmptyIntervalAction(0f);
            }

            // ShowPopupAsync is passed as a delegate, not called here, and the token is taken from
            // the stage that is current at entry.
            return new LazyTaskAction(_startController.ShowPopupAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
