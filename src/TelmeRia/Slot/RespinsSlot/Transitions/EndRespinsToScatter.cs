using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Leaves the end of a re-spin round for the scatter game the last re-spin won.
	/// </summary>
	public class EndRespinsToScatter<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public EndRespinsToScatter(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return re.Response.IsScatter && !re.Response.IsBonus;
		}
	}
}
