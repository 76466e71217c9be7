/*
 * After a spin request, routes a bonus response to its stop state without checking scatter.
 * MakeRequestToStopScatter excludes bonus responses, so of the two, only this one matches a
 * response with both flags.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class MakeRequestToStopBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public MakeRequestToStopBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
