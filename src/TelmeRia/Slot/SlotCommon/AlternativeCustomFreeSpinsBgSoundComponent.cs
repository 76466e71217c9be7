namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// AlternativeFreeSpinsBgSoundComponent whose sounds are started and stopped by the sound
    /// states named at construction instead of the default play and stop states. One sound plays
    /// at a time: free spins play the sound of their mode (freeSpinModeId), auto spins the first;
    /// a mode with no sound of its own plays the first too.
    /// </summary>
    public class AlternativeCustomFreeSpinsBgSoundComponent : AlternativeFreeSpinsBgSoundComponent
    {
        private readonly string _customPlayState;
        private readonly string _customStopState;

        public AlternativeCustomFreeSpinsBgSoundComponent(string playState, string stopState, params string[] freeSpinSoundNames)
            : base(freeSpinSoundNames)
        {
            _customPlayState = playState;
            _customStopState = stopState;
        }

        public override void StartFreeSpinsSound(int freeSpinModeId)
        {
            StopFreeSpinsBgSound();
            PlayFreeSpinsBgSound(freeSpinModeId);
        }

        public override void PlayFreeSpinsBgSound()
        {
            PlayFreeSpinsBgSound(0);
        }

        public void PlayFreeSpinsBgSound(int soundIndex)
        {
            PlayFreeSpinsBgSound(_customPlayState, soundIndex);
        }

        protected override void StopFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlaySound(_customStopState, i);
            }
        }

        /// <summary>
        /// Puts the free spin sound of the given index, or the first one when there is none of that
        /// index, in the given state.
        /// </summary>
        protected void PlayFreeSpinsBgSound(string soundState, int soundIndex)
        {
            PlaySound(soundState, soundIndex >= 0 && soundIndex < _freeSpinSounds.Length ? soundIndex : 0);
        }
    }
}
