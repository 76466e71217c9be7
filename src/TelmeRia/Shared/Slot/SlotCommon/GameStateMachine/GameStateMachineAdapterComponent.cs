using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    /// <summary>
    /// Takes its game state machine from the adapter the machine registers (a generic or a respins
    /// adapter) instead of wrapping one itself, and stores that same machine on MachineEnvironment.
    /// </summary>
    class GameStateMachineAdapterComponent : NewGameStateMachineComponent
    {
        private readonly IGameStateMachineAdapter _adapter;

        public GameStateMachineAdapterComponent(IGameStateMachineAdapter adapter)
        {
            _adapter = adapter;
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = _adapter.GetGameStateMachineAdapter();
            MachineEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }
    }
}
