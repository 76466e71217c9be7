/*
 * Passes while respins continue, with respins counted both before and after and no bonus, then
 * reposts a SpinEvent to the root state.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	public class StopToRespins<TResponse> : RepostResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		//
		// Constructors
		//
		public StopToRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		//
		// Methods
		//
		protected override void RepostEvent()
		{
			SourceState.Root.SendEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Unlike StopToBeginRespins, a falling count also passes here: previous 3 and new 2
			// pass, while previous 0 and new 3 do not.
			return re.Response.ReSpinCount > 0 &&
				   PreviousResponse.ReSpinCount > 0 &&
					!re.Response.IsBonus;
		}
	}
}
