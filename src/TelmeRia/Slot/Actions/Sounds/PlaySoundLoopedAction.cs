using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// Starts the sound looping when the action begins and ends at once; a null sound plays nothing.
    /// </summary>
    public class PlaySoundLoopedAction : BaseAction
    {
        private readonly ISoundPlayerWrapper _sound;

        public PlaySoundLoopedAction(ISoundPlayerWrapper sound)
        {
            _sound = sound;
        }

        protected override AbstractIntervalAction Build()
        {
            return ActionPlans.Sounds.PlayLooping(_sound);
        }
    }
}
