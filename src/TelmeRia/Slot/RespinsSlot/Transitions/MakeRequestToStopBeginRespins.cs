using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Leaves MakeRequest for Stop with the response that starts a re-spin round.
	/// </summary>
	public class MakeRequestToStopBeginRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public MakeRequestToStopBeginRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// The same test as StopToBeginRespins: a positive count not lower than the previous one.
			return re.Response.ReSpinCount > 0 &&
				   (PreviousResponse == null || re.Response.ReSpinCount >= PreviousResponse.ReSpinCount) &&
					!re.Response.IsBonus;
		}
	}
}
