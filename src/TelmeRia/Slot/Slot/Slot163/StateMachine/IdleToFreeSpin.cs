/*
 * Idle-state transition to the scatter state. It is taken for a scatter response that awards free
 * spins, so a response that is also a bonus never takes it.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot163.StateMachine
{
	internal class IdleToFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
	{
		public IdleToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{

		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
		{
			// For example, a scatter with 10 free spins and IsBonus false passes, but the same
			// response with IsBonus true fails.
			return response.Response.IsScatter && response.Response.FreeSpins.Count > 0 && !response.Response.IsBonus;
		}
	}
}
