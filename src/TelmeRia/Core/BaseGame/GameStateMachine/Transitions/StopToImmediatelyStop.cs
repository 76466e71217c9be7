/*
 * From the stop state, reacts to a StopEvent by entering the immediate-stop state. Once finished,
 * it sends another StopEvent to the root, so the stop request reaches the machine again after the
 * switch.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class StopToImmediatelyStop<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToImmediatelyStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new StopEvent());
        }

        public override bool EventTest(Event e)
        {
            // This replaces the base response-type check, so ResponseEventTest below is never
            // called from here and no response is examined.
            return e is StopEvent;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return true;
        }
    }
}
