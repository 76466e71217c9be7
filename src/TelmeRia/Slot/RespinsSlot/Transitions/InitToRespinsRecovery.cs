using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Recovers a re-spin round at start, when the start response is in one outside free spins and bonus.
	/// </summary>
	public class InitToRespinsRecovery<TResponse> : ResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public InitToRespinsRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			// Free spins with re-spins left recover through FreeSpinRecovery first.
			return re.Response.ReSpinCount > 0 && re.Response.FreeSpins.Count == 0 && !re.Response.IsBonus;
		}
	}
}
