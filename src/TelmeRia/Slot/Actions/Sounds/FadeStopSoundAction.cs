using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// Ends a (looping) sound such as the spin music when the reels have stopped; a null sound is
    /// skipped.
    /// </summary>
    public class FadeStopSoundAction : BaseSoundAction
    {
        public FadeStopSoundAction(ISoundPlayerWrapper sound)
            : base(() => sound?.Stop())
        {
        }
    }
}
