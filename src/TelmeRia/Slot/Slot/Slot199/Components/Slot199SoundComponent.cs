/*
 * Slot137 sound behaviour set up with this slot's sound names, plus a one-shot restore check that
 * starts the respin sound when a game is restored in the middle of respins.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137;
using IState = TelmeRia.Core.BaseGame.GameStateMachine.States.IState<TelmeRia.Core.ReelNetAPI.SpinResponse>;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199SoundComponent : Slot137SoundComponent
    {
        private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;

        public Slot199SoundComponent(ReSpinsActivityEngineDetector reSpinsActivityEngineDetector)
            : base(
                "free_spins_bg",
                "reels_spin_1",
                "respin_background")
        {
            _reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnRestoreGame;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            }
            base.Unsubscribe();
        }

        private void OnRestoreGame(SpinResponse current, SpinResponse previous)
        {
            // Unhooks itself, so later InitGame entries do not replay the respin sound.
            GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            // Uses the same respin detector as the counter panel; outside respins this handler
            // plays nothing.
            if (!_reSpinsActivityEngineDetector.IsActive(current.ViewReels, current, previous))
            {
                return;
            }

            PlayRespinSound();
        }
    }
}
