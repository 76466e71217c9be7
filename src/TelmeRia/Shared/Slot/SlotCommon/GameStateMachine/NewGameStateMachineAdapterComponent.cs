/*
 * A game state machine component built around an injected generic state machine.
 * CreateGameStateMachine wraps it in a GenericGameStateMachineAdapter. The same adapter is stored
 * both in the component's field and in MachineEnvironment.AbstractGameStateMachine, so code
 * reading either one sees a single instance.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    class NewGameStateMachineAdapterComponent : NewGameStateMachineComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;

        public NewGameStateMachineAdapterComponent(IGameStateMachine<SpinResponse> stm)
        {
            _stm = stm;
        }

        protected override void CreateGameStateMachine()
        {
            GenericGameStateMachineAdapter<SpinResponse> abstractGameStateMachine = new GenericGameStateMachineAdapter<SpinResponse>(_stm);
            _gameStateMachine = abstractGameStateMachine;
            MachineEnvironment.AbstractGameStateMachine = abstractGameStateMachine;
        }
    }
}
