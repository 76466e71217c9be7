/*
 * Replaces the default game state machine with one of type TGameStateMachine, built by reflection
 * from a constructor that takes the frame pulse and then this component. It is initialized and
 * stored in MachineEnvironment, and the cast throws unless the type derives from
 * AbstractGameStateMachine.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.SlotCommon.GameStateMachine
{
    class CustomGameStateMachineComponent<TGameStateMachine>: NewGameStateMachineComponent
        where TGameStateMachine : IGameStateMachine<SpinResponse>
    {
        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = CreateStateMachine();
            _gameStateMachine.Initialize();
            MachineEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine) _gameStateMachine;
        }

        private TGameStateMachine CreateStateMachine()
        {
            var args = new object[] {_framePulse, this };
            return (TGameStateMachine) System.Activator.CreateInstance(typeof(TGameStateMachine), args);
        }
    }
}
