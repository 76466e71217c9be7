using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Slot112's game state machine component: the multi-engine re-spin component whose machine is
    /// Slot112GameStateMachine.
    /// </summary>
    internal class Slot112GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new Slot112GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
