/*
 * Passes when respins have just run out: the previous response had some and the new one has none.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	public class StopToEndRespins<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		//
		// Constructors
		//
		public StopToEndRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		//
		// Methods
		//
		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Bonus responses and responses with ProceedEvaluation set are excluded; for example,
			// previous 1 and new 0, with no bonus and no ProceedEvaluation, passes.
			return re.Response.ReSpinCount == 0 &&
				   PreviousResponse.ReSpinCount > 0 &&
					!re.Response.IsBonus &&
					!re.Response.ProceedEvaluation;
		}
	}
}
