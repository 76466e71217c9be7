using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot48;

namespace TelmeRia.Slot.Slot.Slot30
{
    /// <summary>
    /// The pick-an-icon scatter game on a machine run by the game state machine: it is the enter action of the state
    /// machine's scatter state, played with that state's reels, so the state is entered (and the free spins' start
    /// popup opened) once the game has been played.
    /// </summary>
    internal class PickIconScatterGameWithGameStateMachineComponent : PickIconScatterGameComponent
    {
        private TaskCompletionSource<bool> _played;

        public PickIconScatterGameWithGameStateMachineComponent(IEventAggregator eventAggregator,
            ScatterType scatterType, int scatterIconsCount) : base(eventAggregator, scatterType, scatterIconsCount)
        {
        }

        protected override void SubscribeOnStartScatter()
        {
            GameStateMachine.Scatter.StateEnterAction = new LazyTaskAction(PlayAsync);
        }

        protected override void UnsubscribeOnStartScatter()
        {
            if (GameStateMachine != null)
                GameStateMachine.Scatter.StateEnterAction = null;
        }

        private Task PlayAsync()
        {
            _played = new TaskCompletionSource<bool>();
            OnStartScatter(GameStateMachine.Scatter.CurrentResponse.ViewReels);
            return _played.Task;
        }

        protected override void OnEndScatterNotification(long coinsWin, Awaiter awaiter)
        {
            _played.TrySetResult(true);
        }

        /// <summary>
        /// The state machine goes on from its scatter state once the free spins' start popup, shown after the game,
        /// is closed (the popup event sender resumes it): a second resume would send the spin's answer again.
        /// </summary>
        protected override void Resume()
        {
        }
    }
}
