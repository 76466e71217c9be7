/*
 * From the scatter state, returns to regular play when the response is not a bonus, holds no free
 * spins and has ProceedEvaluation false. After finishing, it resends the current response to the
 * root.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class ScatterToRegularSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsBonus && result.FreeSpins.Count == 0 && !result.ProceedEvaluation;
        }
    }
}
