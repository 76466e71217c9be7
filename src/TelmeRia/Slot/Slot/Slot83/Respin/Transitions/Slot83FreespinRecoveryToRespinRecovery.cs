/*
 * Transition from free-spin recovery to respin recovery.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  class Slot83FreespinRecoveryToRespinRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83FreespinRecoveryToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    /// <summary>
    /// Needs icon 15 on the third reel plus either listed free spins or a positive total. A
    /// response with an empty list but a TotalFreeSpins of 5 therefore still qualifies.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return Slot83Utils.IsNeedRunCloning(re.Response) && (re.Response.FreeSpins.Count > 0 || re.Response.TotalFreeSpins > 0);
    }
  }
}
