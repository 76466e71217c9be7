/*
 * From the scatter state, moves to the bonus state when the response also reports a bonus.
 * ScatterToEndFreespin, ScatterToFreeSpin and ScatterToRegularSpin all require a non-bonus
 * response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class ScatterToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
