/*
 * Takes the end of a re-spin round to Idle when the response has no bonus, scatter or free spins
 * and the previous response had no free spins either.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Leaves the end of a re-spin round for Idle when nothing else follows it.
	/// </summary>
	public class EndRespinsToIdle<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public EndRespinsToIdle(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// A null previous response counts as outside free spins; a previous count above 0
			// fails here and is left to EndRespinsToEndFreeSpin.
			return !re.Response.IsBonus && !re.Response.IsScatter && re.Response.FreeSpins.Count == 0 &&
				   (PreviousResponse == null || PreviousResponse.FreeSpins.Count == 0);
		}
	}
}
