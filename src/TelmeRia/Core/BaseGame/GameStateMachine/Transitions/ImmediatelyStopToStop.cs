/*
 * Moves from the immediate-stop state to the stop state when a StopEvent arrives.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class ImmediatelyStopToStop<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ImmediatelyStopToStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        public override bool EventTest(Event e)
        {
            // This override replaces the response-type check entirely: only a StopEvent matches,
            // and the always-true ResponseEventTest below is not called from here.
            return e is StopEvent;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return true;
        }
    }
}
