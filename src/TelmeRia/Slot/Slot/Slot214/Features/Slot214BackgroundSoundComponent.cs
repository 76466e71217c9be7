/*
 * Switches the looping background sound between free spins, auto spins and respins. It extends the
 * multi free-spins background component with two base sound names and folds sound index 2 onto 1.
 * When a respin starts, it stops either the free-spins loop or the auto-spin loop and plays the
 * respin background. When the respin ends, it restarts whichever loop it stopped. Both respin
 * handlers do nothing while the current response is in a free-spin mode above zero. A Start
 * message that moves the game from mode 0 to mode 1 starts free-spins sound 2.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    class Slot214BackgroundSoundComponent : MultiFreeSpinsBgSoundComponent, IListener<RespinEvents.Start>, IListener<RespinEvents.End>, IListener<Start>
    {
        private AbstractNode _respinSound;
        private AbstractNode _autospinSound;
        /// <summary>
        /// Two names go to the base constructor, and PlaySound below remaps index 2 to 1, so an
        /// index of 2 never reaches the base.
        /// </summary>
        private static readonly string[] Sounds = { "reels_spin_0", "reels_spin_2" };

        public Slot214BackgroundSoundComponent() : base(Sounds) { }

        public override void Initialize()
        {
            base.Initialize();
            // Both nodes are looked up once by name, and every later use goes through ?., so a
            // node that is not found only silences that one sound.
            _respinSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>("respin_background");
            _autospinSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>("reels_spin_1");
        }

        protected override void PlaySound(string soundState, int soundIndex)
        {
            // Example: index 2 becomes 1, while indexes 0 and 1 pass through unchanged.
            if (soundIndex == 2)
            {
                soundIndex = 1;
            }
            base.PlaySound(soundState, soundIndex);
        }

        public void Handle(RespinEvents.Start message)
        {
            // Inside a positive free-spin mode a respin leaves the current background as it is,
            // and the End handler below applies the same guard, so the two stay paired.
            if (CurrentResponse.freeSpinModeId > 0)
            {
                return;
            }
            // Free spins are checked before auto spins, so at most one loop is stopped, and End
            // restores the loop using the same order of checks.
            if (_currentSlot.SlotStateListener.IsFreeSpins)
            {
                StopFreeSpinsBgSound();
            }
            else if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                StopAutoSpinSound();
            }
            PlayRespinSound();
        }

        public void Handle(RespinEvents.End message)
        {
            if (CurrentResponse.freeSpinModeId > 0)
            {
                return;
            }
            // Free-spin mode here is 0 or below because of the guard above, so StartFreeSpinsSound
            // receives that non-positive id, for example 0.
            StopRespinSound();
            if (_currentSlot.SlotStateListener.IsFreeSpins)
            {
                StartFreeSpinsSound(CurrentResponse.freeSpinModeId);
            }
            else if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                PlayAutoSpinSound();
            }
        }

        public void Handle(Start message)
        {
            // Only the step from a previous mode 0 to mode 1 qualifies; the first response of a
            // session, which has no previous response, never starts it.
            if (message.FreeSpinModeId == 1 && PreviousResponse != null &&
                PreviousResponse.freeSpinModeId == 0)
            {
                StartFreeSpinsSound(2);
            }
        }

        protected override void OnStartFreeSpins(Core.ReelNetAPI.SpinResponse spinResponse)
        {
            // While a respin count is running, the base free-spins start is skipped, so the respin
            // background set above is not replaced.
            if (spinResponse.ReSpinCount == 0)
            {
                base.OnStartFreeSpins(spinResponse);
            }
        }

        protected override void PlayAutoSpinSound()
        {
            // Stop is posted before play so each call passes through the stop state first, the
            // same order PlayRespinSound uses.
            _autospinSound?.PostStateMachineEvent(_stopSoundState);
            _autospinSound?.PostStateMachineEvent(_playSoundState);
        }

        private void PlayRespinSound()
        {
            _respinSound?.PostStateMachineEvent(_stopSoundState);
            _respinSound?.PostStateMachineEvent(_playSoundState);
        }

        private void StopRespinSound()
        {
            _respinSound?.PostStateMachineEvent(_stopSoundState);
        }
    }
}
