using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Shared.Slot.Anticipation.ReelAnticipator
{
    /// <summary>
    /// Plays the reel acceleration sound while the reel anticipates and stops it when anticipation ends.
    /// </summary>
    public class AccelerateSoundReelAnticipator : IReelAnticipator
    {
        private readonly ISoundPlayerWrapper _sound;

        public AccelerateSoundReelAnticipator(ISoundPlayerWrapper sound)
        {
            _sound = sound;
        }

        public void StartAnticipation()
        {
            _sound.Play();
        }

        public void EndAnticipation()
        {
            _sound.Stop();
        }
    }
}
