using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The game state machine component of a single-engine slot with re-spins: its machine is a
    /// RespinsStateMachine, which the environment follows (the single-engine form of
    /// RespinMultiEngineGameStateMachineComponent).
    /// </summary>
    class RespinStateMachineComponent : NewGameStateMachineComponent
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new RespinsStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }
    }
}
