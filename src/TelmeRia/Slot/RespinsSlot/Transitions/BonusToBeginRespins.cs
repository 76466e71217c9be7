/*
 * Picks out the response that opens a re-spin round after the bonus game. The test passes only for
 * the first response that carries re-spins, not for later ones in the same round.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Starts a re-spin round that the bonus game gave.
	/// </summary>
	public class BonusToBeginRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public BonusToBeginRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Example: a previous ReSpinCount of 0 and a current count of 3, with no scatter,
			// passes. A previous count of 2 and a current count of 1 fails, because the round has
			// already begun. A null PreviousResponse counts as having no earlier re-spins.
			return !re.Response.IsScatter && re.Response.ReSpinCount > 0 &&
				   (PreviousResponse == null || PreviousResponse.ReSpinCount == 0);
		}
	}
}
