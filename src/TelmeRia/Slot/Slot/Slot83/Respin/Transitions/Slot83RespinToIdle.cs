/*
 * Transition from respin recovery to idle.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  class Slot83RespinToIdle<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83RespinToIdle(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    /// <summary>
    /// Taken when the response lists no free spins; counts of 1 and above are handled by the other
    /// two exits.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return re.Response.FreeSpins.Count == 0;
    }
  }
}
