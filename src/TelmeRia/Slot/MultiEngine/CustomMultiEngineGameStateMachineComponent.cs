using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// A multi-engine game state machine component whose state machine is of the given type, made by
    /// reflection from (frame pulse, this component).
    /// </summary>
    class CustomMultiEngineGameStateMachineComponent<TGameStateMachine> : MultiEngineGameStateMachineComponent
        where TGameStateMachine : IGameStateMachine<SpinResponse>
    {
        public CustomMultiEngineGameStateMachineComponent(int animEngineIndex = -1) : base(animEngineIndex)
        {
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = (TGameStateMachine)System.Activator.CreateInstance(typeof(TGameStateMachine), _framePulse, this);
            _gameStateMachine.Initialize();
            MachineEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }
    }
}
