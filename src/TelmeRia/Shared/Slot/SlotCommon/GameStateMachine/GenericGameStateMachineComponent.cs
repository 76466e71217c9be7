using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine
{
    /// <summary>
    /// NewGameStateMachineAdapterComponent for a machine typed on any SpinResponse subtype: wraps the
    /// generic state machine in one adapter and stores it in the component and on MachineEnvironment.
    /// </summary>
    class GenericGameStateMachineComponent<TResponse> : NewGameStateMachineComponent where TResponse : SpinResponse
    {
        private readonly IGameStateMachine<TResponse> _stm;

        public GenericGameStateMachineComponent(IGameStateMachine<TResponse> stm)
        {
            _stm = stm;
        }

        protected override void CreateGameStateMachine()
        {
            var adapter = new GenericGameStateMachineAdapter<TResponse>(_stm);
            _gameStateMachine = adapter;
            MachineEnvironment.AbstractGameStateMachine = adapter;
        }
    }
}
