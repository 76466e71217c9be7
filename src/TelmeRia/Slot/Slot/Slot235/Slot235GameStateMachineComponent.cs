/*
 * Builds the shared Slot197 respin state machine for SpinResponse, initializes it, and only then
 * assigns it to the game environment as its abstract state machine.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot197.Respins;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235GameStateMachineComponent : NewGameStateMachineComponent
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new Slot197GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }
    }
}
