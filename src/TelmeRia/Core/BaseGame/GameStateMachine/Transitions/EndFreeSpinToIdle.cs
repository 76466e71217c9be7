/*
 * Returns from the end-of-free-spins state to idle when the response is neither a bonus nor a
 * scatter. Free-spin counts and the previous response are not examined.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class EndFreeSpinToIdle<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public EndFreeSpinToIdle(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsBonus && !result.IsScatter;
        }
    }
}
