/*
 * Builds the action played on the transition that starts free spins. If the validator rejects the
 * current and previous responses, the transition gets an empty action. Otherwise it gets an action
 * that shows the free spins start popup.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Slots.Common.StagesBase;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsStartTransitionController : TransitionControllerBase
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFreeSpinStartController _startController;
        private readonly IFreeSpinStartValidator _freeSpinValidator;
        private readonly IStageHolder _stageHolder;

        public Slot288FreeSpinsStartTransitionController(IStageHolder stageHolder, IResponseProvider<SpinResponse> responseProvider, IFreeSpinStartValidator freeSpinValidator, IFreeSpinStartController startController)
        {
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
            _freeSpinValidator = freeSpinValidator;
            _startController = startController;
        }

        /// <summary>
        /// Both responses are read when the action is built, so the check uses the responses held
        /// at that moment.
        /// </summary>
        internal override AbstractIntervalAction BuildTransitionAction()
        {
            var current = _responseProvider.Current;
            var previous = _responseProvider.Previous;

            if (_freeSpinValidator.IsStartFreeSpins(current, previous) == false)
            {
                // An empty action lets the transition run without a popup, for example when the
                // validator rejects the pair of responses.
                return new EmptyIntervalAction();
            }
            
            // The popup method is passed as a delegate and is not called here. The cancellation
            // token is taken from the stage that is current when the action is built.
            return new LazyTaskAction(_startController.ShowPopupAsync, _stageHolder.CurrentStage.StageCancellationToken);
        }
        /// <summary>
        /// Binds this controller to the ConditionalResponseTransition&lt;SpinResponse&gt;
        /// identified by "Scatter" and "BeginFreeSpins".
        /// </summary>
        protected override TransitionIndex GetTransitionIndex() => TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("Scatter", "BeginFreeSpins");
    }
}
