/*
 * Switches background music around respins. A respin Start silences the free-spins or auto-spin
 * loop and starts the respin loop. A respin End stops the respin loop and restores free-spins
 * music if free spins are running, otherwise auto-spin music if auto-spins are on. The free-spins
 * overrides keep the base class from starting free-spins music while a response still has respins.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot137
{
    internal class Slot137SoundComponent : AlternativeAutoSpinsSoundComponent, IListener<Start>, IListener<End>
    {
        private readonly string _respinSoundName;
        private readonly IActivityEngineDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();

        private GameComponent _respinSound;

        /// <summary>
        /// Free spins are judged on the current and previous responses. No engine is passed to the
        /// detector.
        /// </summary>
        protected bool IsFreeSpins => _freeSpinsDetector.IsActive(null, CurrentResponse, PreviousResponse);

        public Slot137SoundComponent(string freeSpinSoundName = "free_spins_bg", string autoSpinSoundName = "reels_spin_1", string respinSoundName = "respin_background")
            : base(freeSpinSoundName, autoSpinSoundName)
        {
            _respinSoundName = respinSoundName;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The respin sound may be missing from the sound scene. Every use goes through ?., so
            // a missing sound is skipped silently.
            _respinSound = MachineEnvironment.SoundsScene.BfSearch<GameComponent>(_respinSoundName);
        }

        public void Handle(Start message)
        {
            if (IsFreeSpins)
            {
                StopFreeSpinsBgSound();
            }

            if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                StopAutoSpinSound();
            }

            PlayRespinSound();
        }

        /// <summary>
        /// Free spins take priority over auto-spins when deciding which background to resume.
        /// </summary>
        public void Handle(End message)
        {
            StopRespinSound();
            if (IsFreeSpins)
            {
                PlayFreeSpinsBgSound();
            }
            else if (_currentSlot.SlotStateListener.IsAutoSpins)
            {
                PlayAutoSpinSound();
            }
        }

        /// <summary>
        /// Free-spins music starts only when the response has no respins left. During respins, the
        /// respin loop keeps playing instead.
        /// </summary>
        protected override void OnStartFreeSpins(SpinResponse spinResponse)
        {
            if (spinResponse.ReSpinCount == 0)
            {
                base.OnStartFreeSpins(spinResponse);
            }
        }

        public override void StartFreeSpinsSound(int freeSpinModeId)
        {
            if (LastResponse.ReSpinCount == 0)
            {
                base.StartFreeSpinsSound(freeSpinModeId);
            }
        }

        /// <summary>
        /// Posting stop before play makes the sound restart from the beginning even if it is
        /// already playing.
        /// </summary>
        protected void PlayRespinSound()
        {
            _respinSound?.PostStateMachineEvent(_stopSoundState);
            _respinSound?.PostStateMachineEvent(_playSoundState);
        }

        protected void StopRespinSound()
        {
            _respinSound?.PostStateMachineEvent(_stopSoundState);
        }
    }
}
