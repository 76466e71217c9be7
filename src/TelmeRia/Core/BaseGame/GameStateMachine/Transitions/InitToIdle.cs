/*
 * From the init state, goes straight to idle only for a plain response: no scatter, no bonus, no
 * free spins and ProceedEvaluation false. If any of these holds, this transition does not match.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class InitToIdle<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToIdle(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsScatter && !result.IsBonus && result.FreeSpins.Count == 0 && !result.ProceedEvaluation;
        }
    }
}
