/*
 * Plays a dedicated reel-spin sound together with the free-spins background sound for one feature
 * spin. A PrepareForFeatureSpin message arms a handler for the next MakeRequest entry. That
 * handler detaches itself, hooks Stop, restarts the reel sound and starts the free-spins sound.
 * The Stop handler then detaches itself and stops both sounds. Initialize must run first because
 * it looks up the sound node that the handlers use.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot167
{
    internal class Slot167AlternativeFreeSpinsBgSoundComponent : AlternativeFreeSpinsBgSoundComponent, 
        IListener<Slot167Events.PrepareForFeatureSpin>
    {
        private const string FeaturedSpinSoundName = "feature_reel_spin_sound";
        private ControlNode _reelSpinSound;

        public Slot167AlternativeFreeSpinsBgSoundComponent(string freeSpinSoundNames)
            : base(freeSpinSoundNames)
        { }

        public override void Initialize()
        {
            base.Initialize();

            _reelSpinSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>(FeaturedSpinSoundName);
        }

        public override void Unsubscribe()
        {
            // Both handlers are removed here because unsubscribing can happen partway through a
            // cycle, while either one is still attached.
            GameStateMachine.Stop.Entered          -= OnStop;
            GameStateMachine.MakeRequest.Entering  -= OnMakeRequest;

            base.Unsubscribe();
        }

        public void Handle(Slot167Events.PrepareForFeatureSpin message)
        {
            GameStateMachine.MakeRequest.Entering += OnMakeRequest;
        }

        private void OnMakeRequest()
        {
            GameStateMachine.MakeRequest.Entering  -= OnMakeRequest;
            GameStateMachine.Stop.Entered          += OnStop;

            PlayReelsSpinSound(true);
            StartFreeSpinsSound();
        }

        private void OnStop()
        {
            GameStateMachine.Stop.Entered -= OnStop;

            PlayReelsSpinSound(false);

            StopFreeSpinsBgSound();
        }

        private void PlayReelsSpinSound(bool value)
        {
            if (value)
            {
                // Posting stop before play makes the node pass through its stopped state first, so
                // the sound restarts even if it is still playing from an earlier spin.
                _reelSpinSound.PostStateMachineEvent(_stopSoundState);
                _reelSpinSound.PostStateMachineEvent(_playSoundState);
                
                return;
            }

            _reelSpinSound.PostStateMachineEvent(_stopSoundState);
        }
    }
}
