/*
 * Ends the free spins after a re-spin round: the response is neither bonus nor scatter and has no
 * free spins, while the previous one still had some.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Ends the free spins when the re-spin round was played on their last spin.
	/// </summary>
	public class EndRespinsToEndFreeSpin<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public EndRespinsToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// A previous response with 1 free spin and a current one with 0 passes; a null
			// previous response never does, so EndRespinsToIdle takes that case.
			return !re.Response.IsBonus && !re.Response.IsScatter && re.Response.FreeSpins.Count == 0 &&
				   PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0;
		}
	}
}
