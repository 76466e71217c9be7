/*
 * From the init state, enters the scatter state whenever the response is a scatter. Bonus and
 * free-spin fields are not checked, and InitToIdle excludes scatter responses.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class InitToScatter<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToScatter(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsScatter;
        }
    }
}
