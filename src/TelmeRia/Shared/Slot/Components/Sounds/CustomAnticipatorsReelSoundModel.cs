using System.Collections.Generic;
using System.Linq;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Shared.Slot.Components.Sounds
{
    /// <summary>
    /// A spin sound model whose anticipation sounds are kept for each anticipator and reel; an
    /// anticipator or reel with no sound of its own, and every other sound, come from the wrapped
    /// model.
    /// </summary>
    public class CustomAnticipatorsReelSoundModel : IReelSoundModel
    {
        protected readonly IReelSoundModel _defaultModel;
        private readonly Dictionary<int, Dictionary<int, ISoundPlayerWrapper>> _anticipators;

        public CustomAnticipatorsReelSoundModel(IReelSoundModel defaultModel,
            Dictionary<int, Dictionary<int, ISoundPlayerWrapper>> anticipators)
        {
            _defaultModel = defaultModel;
            _anticipators = anticipators;
        }

        /// <summary>
        /// The anticipators' sounds by position in the list, as slot 118 collects them.
        /// </summary>
        public CustomAnticipatorsReelSoundModel(IReelSoundModel defaultModel,
            List<Dictionary<int, ISoundPlayerWrapper>> anticipators)
            : this(defaultModel, anticipators.Select((sounds, anticipator) => (sounds, anticipator)).ToDictionary(p => p.anticipator, p => p.sounds))
        {
        }

        public ISoundPlayerWrapper GetStopReelSound()
        {
            return _defaultModel.GetStopReelSound();
        }

        public virtual ISoundPlayerWrapper GetStartSpinSound()
        {
            return _defaultModel.GetStartSpinSound();
        }

        public ISoundPlayerWrapper GetWinSound()
        {
            return _defaultModel.GetWinSound();
        }

        public ISoundPlayerWrapper GetAnticipatorSound(int reel, int anticipator)
        {
            if (_anticipators.TryGetValue(anticipator, out var sounds) && sounds.TryGetValue(reel, out var sound))
                return sound;

            return _defaultModel.GetAnticipatorSound(reel, anticipator);
        }

        public ISoundPlayerWrapper GetReelAccelerationSound()
        {
            return _defaultModel.GetReelAccelerationSound();
        }
    }
}
