using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Slot112's game state machine component: the multi-engine re-spin component whose machine is
    /// Slot112GameStateMachine. Engine 4, the animation engine of Slot112SlotParams, takes no part in spins.
    /// </summary>
    internal class Slot112GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        public Slot112GameStateMachineComponent() : base(4)
        {
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new Slot112GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
