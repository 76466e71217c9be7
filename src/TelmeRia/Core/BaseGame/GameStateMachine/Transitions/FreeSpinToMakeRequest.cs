/*
 * Moves from the free-spin state to the request state on any SpinEvent, including those the repost
 * transitions send after finishing.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class FreeSpinToMakeRequest : TransitionBase
    {
        public FreeSpinToMakeRequest(AbstractState targetState) : base(targetState)
        {
        }

        public override bool EventTest(Event e)
        {
            return e is SpinEvent;
        }
    }
}
