/*
 * Moves from idle to the auto-spin request state on an AutoSpinEvent and ignores every other
 * event. No response data is checked.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class IdleToAutoSpinMakeRequest : AbstractTransition
    {
        public IdleToAutoSpinMakeRequest(AbstractState targetState) : base(targetState)
        {
        }

        public override bool EventTest(Event e)
        {
            return e is AutoSpinEvent;
        }
    }
}
