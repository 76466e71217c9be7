using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Goes back to the re-spin round a bonus game was played in, and posts the next re-spin.
	/// </summary>
	public class BonusToRespins<TResponse> : RepostResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public BonusToRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override void RepostEvent()
		{
			SourceState.Root.SendEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return !re.Response.IsScatter && re.Response.ReSpinCount > 0 &&
				   PreviousResponse != null && PreviousResponse.ReSpinCount > 0;
		}
	}
}
