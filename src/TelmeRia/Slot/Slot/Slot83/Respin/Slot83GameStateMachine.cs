/*
 * Extends the base game state machine with a RespinRecovery state and the transitions into and out
 * of it. Init, free-spin recovery and begin-free-spins each move to RespinRecovery when the third
 * reel shows icon 15; they are told apart by the free spins the response carries. RespinRecovery
 * leaves for idle, end of free spins or free spins according to the response's free-spin count.
 * The transitions are exposed as properties.
 */
namespace TelmeRia.Slot.Slot.Slot83.Respin {
  using TelmeRia.Core.BaseGame.GameStateMachine;
  using TelmeRia.Core.BaseGame.GameStateMachine.States;
  using TelmeRia.Core.ReelNetAPI;
  using TelmeRia.Slot.Slot.Slot83.Respin.Transitions;
  using Monosyne;

  class Slot83GameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponse {
    public ResponseState<TResponse> RespinRecovery { get; private set; }
    public Slot83FreespinRecoveryToRespinRecovery<TResponse> FreespinRecoveryToRespinRecovery { get; private set; }
    public Slot83BeginFreeSpinsToRespinRecovery<TResponse> BeginFreeSpinsToRespinRecovery { get; private set; }
    public Slot83RespinToIdle<TResponse> MagicShowRespinToIdle { get; private set; }
    public Slot83RespinRecoveryToEndFreeSpins<TResponse> MagicShowRespinRecoveryToEndFreeSpins { get; private set; }
    public Slot83RespinToFreeSpins<TResponse> MagicShowRespinToFreeSpins { get; private set; }
    public Slot83InitToRespinRecovery<TResponse> MagicShowInitToRespinRecovery { get; private set; }

    public Slot83GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(pulse, spinRequestor) {
    }

    protected override void CreateStates() {
      base.CreateStates();
      // This state must exist before CreateTransitions runs, because that method wires transitions
      // to and from it.
      RespinRecovery = CreateState("RespinRecovery");
    }

    protected override void CreateTransitions() {
      base.CreateTransitions();
      // The three exits from RespinRecovery test FreeSpins.Count for 1, 0 and more than 1, so
      // exactly one of them matches any response.
      MagicShowRespinRecoveryToEndFreeSpins = new Slot83RespinRecoveryToEndFreeSpins<TResponse>(_endOfFreeSpins, ResponseHolder);
      RespinRecovery.AddTransition(MagicShowRespinRecoveryToEndFreeSpins);

      FreespinRecoveryToRespinRecovery = new Slot83FreespinRecoveryToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
      FreeSpinRecovery.AddTransition(FreespinRecoveryToRespinRecovery);

      BeginFreeSpinsToRespinRecovery = new Slot83BeginFreeSpinsToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
      BeginFreeSpins.AddTransition(BeginFreeSpinsToRespinRecovery);

      MagicShowRespinToIdle = new Slot83RespinToIdle<TResponse>(_idle, ResponseHolder);
      RespinRecovery.AddTransition(MagicShowRespinToIdle);

      MagicShowRespinToFreeSpins = new Slot83RespinToFreeSpins<TResponse>(_freeSpin, ResponseHolder);
      RespinRecovery.AddTransition(MagicShowRespinToFreeSpins);

      MagicShowInitToRespinRecovery = new Slot83InitToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
      InitGame.AddTransition(MagicShowInitToRespinRecovery);
    }
  }
}
