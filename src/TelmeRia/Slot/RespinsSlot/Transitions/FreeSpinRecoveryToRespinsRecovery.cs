/*
 * Recovers a re-spin round inside the recovered free spins whenever the response still has
 * re-spins left.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Recovers a re-spin round that was played in the recovered free spins.
	/// </summary>
	public class FreeSpinRecoveryToRespinsRecovery<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public FreeSpinRecoveryToRespinsRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Any positive count passes, whatever the free spins, bonus or scatter flags; a count
			// of 0 keeps the transition from being taken.
			return re.Response.ReSpinCount > 0;
		}
	}
}
