/*
 * Moves from idle to the request state on a SpinEvent. Neither the event's contents nor any held
 * response is consulted.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class IdleToMakeRequest : TransitionBase
    {
        public IdleToMakeRequest(AbstractState targetState) : base(targetState)
        {
        }

        public override bool EventTest(Event e)
        {
            return e is SpinEvent;
        }
    }
}
