/*
 * From the stop state, routes any bonus response to the bonus state. StopToScatter and the
 * free-spin and regular stop transitions all require a non-bonus response, so a bonus matches only
 * here.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class StopToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
