/*
 * Passes a recovered response to the re-spin target state whenever it still holds re-spins.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Recovers a re-spin round left on the last free spin.
	/// </summary>
	public class EndFreeSpinToRespinRecovery<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public EndFreeSpinToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Unlike BonusToBeginRespins, this checks neither the scatter flag nor the previous
			// response. Any count above zero, such as 1, passes, and zero fails.
			return re.Response.ReSpinCount > 0;
		}
	}
}
