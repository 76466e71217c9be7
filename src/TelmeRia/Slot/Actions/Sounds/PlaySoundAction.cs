using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// Starts the sound when the action begins and ends at once; a null sound plays nothing.
    /// </summary>
    public class PlaySoundAction : BaseSoundAction
    {
        public PlaySoundAction(ISoundPlayerWrapper sound)
            : base(() => sound?.Play())
        {
        }
    }
}
