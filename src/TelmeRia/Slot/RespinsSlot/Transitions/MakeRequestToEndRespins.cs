using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Leaves MakeRequest for Stop with the response that ends a re-spin round.
	/// </summary>
	public class MakeRequestToEndRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public MakeRequestToEndRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// The step from a positive count to zero, as for StopToEndRespins.
			return re.Response.ReSpinCount == 0 &&
				   PreviousResponse != null && PreviousResponse.ReSpinCount > 0 &&
					!re.Response.IsBonus &&
					!re.Response.ProceedEvaluation;
		}
	}
}
