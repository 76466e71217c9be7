/*
 * Resumes the game state machine each time it enters its scatter state, through a handler on
 * Scatter.Entered. Subscribe attaches the handler after the base subscription, and Unsubscribe
 * detaches it before the base teardown, so the two run in mirrored order.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot1
{
    public class Slot1ScatterGameStateMachineResumeComponent : SlotComponent
    {
        protected readonly IGameStateMachine<SpinResponse> _gameStateMachine;

        public Slot1ScatterGameStateMachineResumeComponent(IGameStateMachine<SpinResponse> gameStateMachine)
        {
            _gameStateMachine = gameStateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _gameStateMachine.Scatter.Entered += OnScatterEntered;
        }

        public override void Unsubscribe()
        {
            _gameStateMachine.Scatter.Entered -= OnScatterEntered;

            base.Unsubscribe();
        }

        private void OnScatterEntered()
        {
            _gameStateMachine.Resume();
        }
    }
}
