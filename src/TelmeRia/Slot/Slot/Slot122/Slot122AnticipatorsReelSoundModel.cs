/*
 * Wraps another reel sound model and sends most requests on to it, with two exceptions. The
 * progressive reel-stop sound comes from the constructor, and anticipation sounds come from a
 * per-reel table when the reel has an entry. The table is keyed first by an outer key and then by
 * reel, and only the inner table stored under key 1 is read.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using Core.Sounds;
    using ReelsEngine.V2ToV3Migration;

    internal class Slot122AnticipatorsReelSoundModel : IReelSoundModel
    {
        protected readonly IReelSoundModel _defaultModel;
        private readonly Dictionary<int, Dictionary<int, ISoundPlayerWrapper>> _anticipators;
        private readonly ISoundPlayerWrapper _progressiveReelStopSound;

        public Slot122AnticipatorsReelSoundModel(IReelSoundModel defaultModel, Dictionary<int, Dictionary<int, ISoundPlayerWrapper>> anticipators, ISoundPlayerWrapper progressiveReelStopSound)
        {
            _defaultModel = defaultModel;
            _anticipators = anticipators;
            _progressiveReelStopSound = progressiveReelStopSound;
        }

        public ISoundPlayerWrapper GetProgressiveReelStopSound()
        {
            return _progressiveReelStopSound;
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
            // For a non-negative anticipator on a reel listed under key 1, the table's sound is
            // returned. A negative anticipator or an unlisted reel falls back to the wrapped
            // model. _anticipators must hold key 1, or the indexer throws KeyNotFoundException.
            if (anticipator >= 0 && _anticipators[1].ContainsKey(reel))
            {
                return _anticipators[1][reel];
            }

            return _defaultModel.GetAnticipatorSound(reel, anticipator);
        }

        public ISoundPlayerWrapper GetReelAccelerationSound()
        {
            return _defaultModel.GetReelAccelerationSound();
        }
    }
}
