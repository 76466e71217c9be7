/*
 * Leaves the bonus state whenever the response is a scatter. BonusToBeginFreeSpin,
 * BonusToFreeSpin, BonusToEndFreeSpin and BonusToRegularSpin all require a non-scatter response,
 * so a scatter matches only this one.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusToScatter<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToScatter(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsScatter;
        }
    }
}
