using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// The reels game of a slot with a progressive game played between spins: while its auto spins are paused
    /// (SetPauseAutospins(true), when the progressive game starts on a spin) the next auto spin waits, and it is
    /// made once they are resumed (when the progressive game has ended).
    /// </summary>
    public class ProgressiveReelsGame : NewReelsGame
    {
        private bool _autospinsPaused;
        private bool _autoSpinWaiting;

        public ProgressiveReelsGame(IGameConfig gameConfig) : base(gameConfig)
        {
        }

        public void SetPauseAutospins(bool pause)
        {
            _autospinsPaused = pause;
            if (!pause && _autoSpinWaiting)
            {
                _autoSpinWaiting = false;
                base.DoAutoSpin();
            }
        }

        protected override void DoAutoSpin()
        {
            if (_autospinsPaused)
            {
                _autoSpinWaiting = true;
                return;
            }

            base.DoAutoSpin();
        }
    }
}
