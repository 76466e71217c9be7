/*
 * Swaps the Slot204 component's state machine for the Slot214 one and passes the component itself
 * as the spin requestor. Initialize runs before the machine is stored on the game environment.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot204;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot214.StateMachine
{
    internal class Slot214GameStateMachineComponent : Slot204GameStateMachineComponent
    {
        public Slot214GameStateMachineComponent(IResponseModifier<SpinResponse> modifier, int animEngineIndex): base(modifier, animEngineIndex)
        {
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new Slot214GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
