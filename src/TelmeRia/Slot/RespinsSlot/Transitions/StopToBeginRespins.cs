/*
 * Passes when a response starts or extends respins outside a bonus.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	public class StopToBeginRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		//
		// Constructors
		//
		public StopToBeginRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		//
		// Methods
		//
		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Example: previous count 0 and new count 3 passes; previous 3 and new 2 fails because
			// the count dropped.
			return re.Response.ReSpinCount > 0 &&
				   re.Response.ReSpinCount >= PreviousResponse.ReSpinCount &&
					!re.Response.IsBonus;
		}
	}
}
