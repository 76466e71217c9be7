using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Recovers a re-spin round left on the spin that began the free spins.
	/// </summary>
	public class BeginFreeSpinToRespinRecovery<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public BeginFreeSpinToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return re.Response.ReSpinCount > 0;
		}
	}
}
