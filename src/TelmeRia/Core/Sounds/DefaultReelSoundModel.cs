/*
 * Holds five fixed sound players chosen at construction and hands them out by event: reel stop,
 * spin start, win, reel acceleration and a per-reel anticipator sound.
 */
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Core.Sounds
{
    public class DefaultReelSoundModel : IReelSoundModel
    {
        private ISoundPlayerWrapper _stopReel;
        private ISoundPlayerWrapper _startSpin;
        private ISoundPlayerWrapper _win;
        private IList<ISoundPlayerWrapper> _anticipators;
        private ISoundPlayerWrapper _speedUp;

        public DefaultReelSoundModel(ISoundPlayerWrapper stopReel,
                                     ISoundPlayerWrapper startSpin,
                                     ISoundPlayerWrapper win,
                                     IList<ISoundPlayerWrapper> anticipators,
                                     ISoundPlayerWrapper speedUp)
        {
            _stopReel = stopReel;
            _startSpin = startSpin;
            _win = win;
            _anticipators = anticipators;
            _speedUp = speedUp;
        }

        public ISoundPlayerWrapper GetStopReelSound()
        {
            return _stopReel;
        }

        /// <summary>
        /// The start-spin and win sounds are virtual so a subclass can swap them; the other getters
        /// are not.
        /// </summary>
        public virtual ISoundPlayerWrapper GetStartSpinSound()
        {
            return _startSpin;
        }

        public virtual ISoundPlayerWrapper GetWinSound()
        {
            return _win;
        }

        public ISoundPlayerWrapper GetAnticipatorSound(int reel, int anticipator)
        {
            // Chooses by reel index only; the anticipator argument is not used. A reel beyond the
            // list, such as reel 4 with three sounds, gets null, so callers must handle a missing
            // sound.
            return reel < _anticipators.Count ? _anticipators[reel] : null;
        }

        public ISoundPlayerWrapper GetReelAccelerationSound()
        {
            return _speedUp;
        }
    }
}
