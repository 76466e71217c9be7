using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Goes from the start of a re-spin round to the re-spins and posts the first re-spin.
	/// </summary>
	public class BeginRespinsToRespins<TResponse> : RepostResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public BeginRespinsToRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override void RepostEvent()
		{
			SourceState.Root.SendEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return re.Response.ReSpinCount > 0;
		}
	}
}
