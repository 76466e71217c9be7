using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Leaves MakeRequest for Stop with a response in the middle of a re-spin round.
	/// </summary>
	public class MakeRequestToStopRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public MakeRequestToStopRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Both counts positive, as for StopToRespins.
			return re.Response.ReSpinCount > 0 &&
				   PreviousResponse != null && PreviousResponse.ReSpinCount > 0 &&
					!re.Response.IsBonus;
		}
	}
}
