/*
 * Response transition that passes while the response still has respins left; its RepostEvent sends
 * a new SpinEvent to the root state.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	public class RespinsRecoveryToRespin<TResponse> : RepostResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		//
		// Constructors
		//
		public RespinsRecoveryToRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		//
		// Methods
		//
		protected override void RepostEvent()
		{
			SourceState.Root.SendEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Only the new response is checked, with no comparison to a previous one; for example,
			// ReSpinCount 1 passes and 0 does not.
			return re.Response.ReSpinCount > 0;
		}
	}
}
