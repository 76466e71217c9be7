/*
 * Switches background sound loops around respins. A respin start stops the free-spins or auto-spin
 * loop and restarts the respin loop. A respin end stops the respin loop and resumes the free-spins
 * loop or the auto-spin loop, with free spins taking precedence. The free-spins start handling is
 * passed to the base only when no respins remain.
 */
namespace TelmeRia.Slot.Slot.Slot210
{
    using Components;
    using Core.BaseGame;
    using Core.ReelNetAPI;
    using MultiEngine.ActivityDetectors;
    using MultiEngine.ActivityDetectors.FreeSpins;
    using SlotCommon;
    using Slot210.Events;
    using Slots.Common;
    using Monosyne.Components;
    using Monosyne.Ext;
    using TelmeRia.Slot.Events;
    using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

    internal class Slot210SoundComponent
      : AlternativeAutoSpinsSoundComponent,
        IListener<Slot210Events.ReSpinSoundStart>,
        IListener<RespinEvents.End>
    {
        private readonly string _respinSoundName;

        private GameComponent _respinSound;

        /// <summary>
        /// This component creates its own detector instance and queries it with the current and
        /// previous responses and a null first argument.
        /// </summary>
        private readonly IActivityEngineDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();

        public Slot210SoundComponent(
            string freeSpinSoundName = "reels_spin_0", 
            string autoSpinSoundName = "reels_spin_1",
            string respinSoundName = "respin_background")
            : base(freeSpinSoundName, autoSpinSoundName)
        {
            _respinSoundName = respinSoundName;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Looked up by name in the sound scene; if no node has that name the field stays null
            // and the play and stop calls below do nothing.
            _respinSound = MachineEnvironment.SoundsScene.BfSearch<GameComponent>(_respinSoundName);
        }

        public void Handle(RespinEvents.End message)
        {
            StopRespinSound();

            // Free spins are checked before autoplay, so during free spins with autoplay on, only
            // the free-spins background resumes.
            if (_freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                PlayFreeSpinsBgSound();
            }
            else if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                PlayAutoSpinSound();
            }
        }

        protected override void OnStartFreeSpins(SpinResponse spinResponse)
        {
            // The base free-spins start runs only when ReSpinCount is 0, so a free-spins start
            // that arrives during respins leaves the current sound untouched.
            if (spinResponse.ReSpinCount == 0)
            {
                 base.OnStartFreeSpins(spinResponse);
            }
        }

        protected void PlayRespinSound()
        {
            // Stop is posted before play, so the respin sound always restarts from a stopped state
            // even if it was already playing.
            _respinSound?.PostStateMachineEvent(_stopSoundState);
            _respinSound?.PostStateMachineEvent(_playSoundState);
        }

        protected void StopRespinSound()
        {
            _respinSound?.PostStateMachineEvent(_stopSoundState);
        }

        public void Handle(Slot210Events.ReSpinSoundStart message)
        {
            // Uses the same precedence as the end handler: only one of the two backgrounds is
            // stopped before the respin loop starts.
            if (_freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse))
            {
                StopFreeSpinsBgSound();
            }
            else if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                StopAutoSpinSound();
            }

            PlayRespinSound();
        }
    }
}
