/*
 * Game state machine component that puts the injected generic state machine inside a re-spins
 * adapter. It stores the adapter both as its own state machine and as the environment's abstract
 * state machine, so both refer to the same instance.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using TelmeRia.Core.BaseGame.GenericStateMachine;
  using TelmeRia.Shared.Slot.RespinsSlot;
  using TelmeRia.Slot.MultiEngine;
  using TelmeRia.Core.ReelNetAPI;

  internal class Slot245GameStateMachineComponent<TResponse> : MultiEngineGameStateMachineComponent where TResponse : SpinResponse
  {
    private readonly IGameStateMachine<TResponse> _factory;

    public Slot245GameStateMachineComponent(
      IGameStateMachine<TResponse> gameStateMachine)
      : base(-1)
    {
      this._factory = gameStateMachine;
    }

    protected override void CreateGameStateMachine()
    {
      var generic = new RespinsGenericGameStateMachineAdapter<TResponse>(this._factory);
      // Both assignments use the same adapter object, so state changes seen through the
      // environment match this component.
      this._gameStateMachine = generic;
      this._gameEnvironment.AbstractGameStateMachine = generic;
    }
  }
}
