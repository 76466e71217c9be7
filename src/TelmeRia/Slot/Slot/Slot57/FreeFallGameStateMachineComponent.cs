using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The game state machine component of the free fall machines: its machine is the
    /// FreeFallGameStateMachine, which requests the next fall after a win by itself.
    /// </summary>
    internal class FreeFallGameStateMachineComponent : NewGameStateMachineComponent
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new FreeFallGameStateMachine(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }
    }
}
