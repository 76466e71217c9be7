namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// AlternativeFreeSpinsBgSoundComponent whose sounds are started and stopped by the sound
    /// states named at construction instead of the default play and stop states.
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

        public override void PlayFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlayFreeSpinsBgSound(_customPlayState, i);
            }
        }

        protected override void StopFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlayFreeSpinsBgSound(_customStopState, i);
            }
        }

        /// <summary>
        /// Puts the free spin sound of the given index in the given state.
        /// </summary>
        protected void PlayFreeSpinsBgSound(string soundState, int soundIndex)
        {
            PlaySound(soundState, soundIndex);
        }
    }
}
