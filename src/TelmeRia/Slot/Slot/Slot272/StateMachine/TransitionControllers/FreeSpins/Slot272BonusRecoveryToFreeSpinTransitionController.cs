/*
 * On the ConditionalResponseTransition from "BonusRecovery" to "FreeSpin", this controller starts
 * a spin on the game state machine instead of playing a presentation. The DoSpin call is wrapped
 * in a FuncIntervalAction.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.TransitionControllers.FreeSpins
{
    internal class Slot272BonusRecoveryToFreeSpinTransitionController : TransitionControllerBase
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;

        public Slot272BonusRecoveryToFreeSpinTransitionController(IGameStateMachine<SpinResponse> stateMachine)
        {
            _stateMachine = stateMachine;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // No stage cancellation token is involved here, unlike the LazyTaskAction-based
            // controllers. The action only calls DoSpin.
            return new FuncIntervalAction(() => _stateMachine.DoSpin(), true);
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            return TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("BonusRecovery", "FreeSpin");
        }
    }
}
