using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.RespinsSlot.Transitions
{
	/// <summary>
	/// Goes back to the free spins a re-spin round was played in, and posts the next free spin.
	/// </summary>
	public class EndRespinsToFreeSpin<TResponse> : RepostResponseTransition<TResponse>
		where TResponse : SpinResponse
	{
		public EndRespinsToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
			: base(targetState, responseHolder)
		{
		}

		protected override void RepostEvent()
		{
			SourceState.Root.SendEvent(new SpinEvent());
		}

		protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
		{
			return !re.Response.IsBonus && !re.Response.IsScatter && re.Response.FreeSpins.Count > 0;
		}
	}
}
