/*
 * Returns from the regular-spin state to idle when the response has no free spins. Bonus, scatter
 * and the previous response are not consulted, so only a positive free-spin count blocks it.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class RegularSpinToIdle<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public RegularSpinToIdle(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.FreeSpins.Count == 0;
        }
    }
}
