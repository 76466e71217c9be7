using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// Stops the sound when the action begins and ends at once; a null sound is skipped.
    /// </summary>
    public class StopSoundAction : FuncIntervalAction
    {
        public StopSoundAction(ISoundPlayerWrapper sound)
            : base(() => sound?.Stop())
        {
        }
    }
}
