/*
 * Keeps the progress panel in step with the game state machine. On entering InitGame it copies the
 * current response's per-color progress into the animator. Entering free spins dims the panel, and
 * ending them undims it. Subscribe attaches the three handlers and Unsubscribe detaches the same
 * three.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot218.DataProvider;

namespace TelmeRia.Slot.Slot.Slot218.Progressive
{
    public class Slot218ProgressiveComponent : SlotComponent
    {
        private readonly ISlot218ResponseProvider _responseProvider;
        private readonly ISlot218ProgressiveAnimator _animator;

        public Slot218ProgressiveComponent(ISlot218ResponseProvider responseProvider,
            ISlot218ProgressiveAnimator animator)
        {
            _responseProvider = responseProvider;
            _animator = animator;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamedEntered;
            GameStateMachine.FreeSpin.Entered += OnFreeSpinEntered;
            GameStateMachine.EndOfFreeSpins.Entered += OnEndFreeSpinEntered;
        }

        public override void Unsubscribe()
        {
            // With no state machine there is nothing to detach, so only the base cleanup runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamedEntered;
                GameStateMachine.FreeSpin.Entered -= OnFreeSpinEntered;
                GameStateMachine.EndOfFreeSpins.Entered -= OnEndFreeSpinEntered;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// Both responses passed in are ignored; the progress is read from the response provider
        /// instead.
        /// </summary>
        private void OnInitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            UpdateEggs();
        }

        /// <summary>
        /// Uses SetProgress, the path without waiting for animation, so each counter jumps straight
        /// to its stored step; colors absent from Progress keep what they showed before.
        /// </summary>
        internal void UpdateEggs()
        {
            foreach (var egg in _responseProvider.Current.Progress)
            {
                _animator.SetProgress(egg.Key, egg.Value);
            }
        }

        private void OnFreeSpinEntered()
        {
            _animator.DimProgress();
        }

        private void OnEndFreeSpinEntered()
        {
            _animator.UnDimProgress();
        }
    }
}
