/*
 * Transition from respin recovery back to free spins that reposts a new SpinEvent from the source
 * state.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  class Slot83RespinToFreeSpins<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83RespinToFreeSpins(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    protected override void RepostEvent() {
      SourceState.SendEvent(new SpinEvent());
    }

    /// <summary>
    /// Taken when more than one free spin is listed, for example a count of 2.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return re.Response.FreeSpins.Count > 1;
    }
  }
}
