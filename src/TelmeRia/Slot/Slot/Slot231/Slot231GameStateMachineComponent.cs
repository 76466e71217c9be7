/*
 * Builds this slot's game state machine from the Slot214 machine, initializes it, and registers it
 * on the game environment.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot214.StateMachine;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot231
{
    internal class Slot231GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine =
                    new Slot214GameStateMachine<Core.ReelNetAPI.SpinResponse>(_framePulse,
                        this);

            _gameStateMachine.Initialize();
            // Assigned to the environment only after Initialize has run.
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
