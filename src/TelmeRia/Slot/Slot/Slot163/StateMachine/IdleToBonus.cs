/*
 * Idle-state transition to the bonus state. It is taken only when the response is flagged as a
 * bonus and names a bonus room above zero.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot163.StateMachine
{
	internal class IdleToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public IdleToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{

		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
		{
			// A bonus flag with BonusRoom 0 does not take this transition.
			return response.Response.IsBonus && response.Response.BonusRoom > 0;
		}
	}
}
