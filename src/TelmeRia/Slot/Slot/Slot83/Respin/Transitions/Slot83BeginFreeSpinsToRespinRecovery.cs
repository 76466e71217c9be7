/*
 * Transition from begin-free-spins to respin recovery whose reposted event is a fresh SpinEvent
 * sent from the source state.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  public class Slot83BeginFreeSpinsToRespinRecovery<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83BeginFreeSpinsToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    protected override void RepostEvent() {
      SourceState.SendEvent(new SpinEvent());
    }

    /// <summary>
    /// Taken only when the third reel shows icon 15 and the response still lists free spins.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return Slot83Utils.IsNeedRunCloning(re.Response) && re.Response.FreeSpins.Count > 0;
    }
  }
}
