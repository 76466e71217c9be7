/*
 * Start-slot popup component for slot 235 that adds a welcome voice-over: Initialize finds the
 * scene node with id welcome_vo and wraps its sound, and AfterShowPopup plays it once the base
 * popup has been shown.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class Slot235StartSlotPopupComponent : StartSlotPopupComponent
    {
        private const string SoundId = "welcome_vo";
        private ISoundPlayerWrapper _voiceOver;

        public Slot235StartSlotPopupComponent() : base("anim")
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _voiceOver = (MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(SoundId)).GetSound().ToSoundWrapper();
        }

        protected override void AfterShowPopup()
        {
            base.AfterShowPopup();
            // The null-conditional call skips playback when no sound wrapper was stored.
            _voiceOver?.Play();
        }
    }
}
