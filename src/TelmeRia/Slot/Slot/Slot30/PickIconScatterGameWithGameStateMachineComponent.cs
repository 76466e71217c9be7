using Slots.Common;
using TelmeRia.Slot.Slot.Slot48;

namespace TelmeRia.Slot.Slot.Slot30
{
    /// <summary>
    /// The pick-an-icon scatter game on a machine run by the game state machine: it starts when the
    /// state machine enters its scatter state, with that state's reels.
    /// </summary>
    internal class PickIconScatterGameWithGameStateMachineComponent : PickIconScatterGameComponent
    {
        public PickIconScatterGameWithGameStateMachineComponent(IEventAggregator eventAggregator,
            ScatterType scatterType, int scatterIconsCount) : base(eventAggregator, scatterType, scatterIconsCount)
        {
        }

        protected override void SubscribeOnStartScatter()
        {
            GameStateMachine.Scatter.Entered += OnScatterEntered;
        }

        protected override void UnsubscribeOnStartScatter()
        {
            if (GameStateMachine != null)
                GameStateMachine.Scatter.Entered -= OnScatterEntered;
        }

        private void OnScatterEntered()
        {
            OnStartScatter(GameStateMachine.Scatter.CurrentResponse.ViewReels);
        }

        /// <summary>
        /// The state machine goes on from its scatter state once the free spins' start popup, shown beside the game,
        /// is closed (the popup event sender resumes it): a second resume would send the spin's answer again.
        /// </summary>
        protected override void Resume()
        {
        }
    }
}
