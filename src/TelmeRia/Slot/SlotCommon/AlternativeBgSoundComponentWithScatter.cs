/*
 * Extends the free spins background music so it also plays through the scatter state. A flag kept
 * by the free spins start and stop callbacks tells the scatter handlers whether free spins own the
 * music. Only when they don't do the handlers start or stop it.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// AlternativeCustomFreeSpinsBgSoundComponent whose music also plays through the scatter game:
    /// it starts when the game state machine enters Scatter and stops when Scatter is left, unless
    /// free spins go on with it.
    /// </summary>
    public class AlternativeBgSoundComponentWithScatter : AlternativeCustomFreeSpinsBgSoundComponent
    {
        /// <summary>
        /// True from OnStartFreeSpins until OnStopFreeSpins.
        /// </summary>
        private bool _isFreeSpins;

        public AlternativeBgSoundComponentWithScatter(string playState, string stopState, params string[] soundNames)
            : base(playState, stopState, soundNames)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Scatter.Entered += OnScatterEntered;
            GameStateMachine.Scatter.Exited += OnScatterExited;
        }

        public override void Unsubscribe()
        {
            // With no state machine, the scatter handlers are skipped but the base unsubscribe
            // still runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.Scatter.Entered -= OnScatterEntered;
                GameStateMachine.Scatter.Exited -= OnScatterExited;
            }

            base.Unsubscribe();
        }

        protected override void OnStartFreeSpins(SpinResponse spinResponse)
        {
            _isFreeSpins = true;
            base.OnStartFreeSpins(spinResponse);
        }

        protected override void OnStopFreeSpins(SpinResponse spinResponse)
        {
            _isFreeSpins = false;
            base.OnStopFreeSpins(spinResponse);
        }

        private void OnScatterEntered()
        {
            if (!_isFreeSpins)
            {
                StartFreeSpinsSound();
            }
        }

        private void OnScatterExited()
        {
            // If free spins started during the scatter, the flag is set and leaving the scatter
            // keeps the music on.
            if (!_isFreeSpins)
            {
                StopFreeSpinsBgSound();
            }
        }
    }
}
