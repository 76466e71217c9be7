/*
 * Transition from game start to respin recovery.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin.Transitions {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.Events;
  using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
  using TelmeRia.Core.ReelNetAPI;
  using Monosyne.Fsm;

  class Slot83InitToRespinRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse {
    public Slot83InitToRespinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder) {
    }

    /// <summary>
    /// Needs icon 15 on the third reel and no free spins at all, neither listed nor in total. This
    /// is the opposite of the free-spin condition used from free-spin recovery.
    /// </summary>
    protected override bool ResponseEventTest(ResponseEvent<TResponse> re) {
      return Slot83Utils.IsNeedRunCloning(re.Response) && re.Response.FreeSpins.Count == 0 && re.Response.TotalFreeSpins == 0;
    }
  }
}
