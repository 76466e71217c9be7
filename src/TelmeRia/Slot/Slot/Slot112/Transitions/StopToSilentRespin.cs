/*
 * Response transition from stop into the silent re-spin, taken only for a plain, non-bonus
 * response that asks to proceed.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot112.Transitions
{
    internal class StopToSilentRespin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToSilentRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var response = re.Response;
            // All three conditions must hold. For example, ReSpinCount 2 with ProceedEvaluation
            // true stays out, and so does a bonus response with zero re-spins.
            return response.ReSpinCount == 0 && !response.IsBonus && response.ProceedEvaluation;
        }
    }
}
