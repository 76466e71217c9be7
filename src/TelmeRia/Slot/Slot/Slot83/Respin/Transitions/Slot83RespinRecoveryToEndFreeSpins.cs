/*
 * Transition from respin recovery to the end of free spins.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  class Slot83RespinRecoveryToEndFreeSpins<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83RespinRecoveryToEndFreeSpins(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    /// <summary>
    /// Taken when exactly one free spin is listed. A count of zero goes to idle, and more than one
    /// goes back to free spins.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return re.Response.FreeSpins.Count == 1;
    }
  }
}
