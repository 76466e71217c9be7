using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Footer
{
    /// <summary>
    /// The multiplier sounds of a footer, played one after the other: each win moves on to the next
    /// and plays it, the last one stays until the sequence is reset to the first.
    /// </summary>
    public class MultiplierSoundComponent
    {
        private int _currentIndex;

        public MultiplierSoundComponent(IList<ISoundPlayerWrapper> multiplierSounds)
        {
            MultiplierSounds = multiplierSounds;
        }

        public IList<ISoundPlayerWrapper> MultiplierSounds { get; }

        private ISoundPlayerWrapper CurrentSound => _currentIndex < MultiplierSounds.Count ? MultiplierSounds[_currentIndex] : null;

        public void PlayCurrentSound()
        {
            CurrentSound?.Play();
        }

        public void StopCurrentSound()
        {
            CurrentSound?.Stop();
        }

        public void GoToNextSound()
        {
            if (_currentIndex < MultiplierSounds.Count - 1)
            {
                _currentIndex++;
            }

            PlayCurrentSound();
        }

        public void ResetToFirstSound()
        {
            _currentIndex = 0;
        }
    }
}
