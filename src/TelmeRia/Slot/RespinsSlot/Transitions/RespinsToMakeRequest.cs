/*
 * Transition to the target state whose EventTest accepts every event, so no event content is
 * checked before it can be taken.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	public class RespinsToMakeRequest : TransitionBase
	{
		//
		// Constructors
		//
		public RespinsToMakeRequest(AbstractState targetState) : base(targetState)
		{
		}
		//
		// Methods
		//
		public override bool EventTest(Event e)
		{
			return true;
		}
	}
}
