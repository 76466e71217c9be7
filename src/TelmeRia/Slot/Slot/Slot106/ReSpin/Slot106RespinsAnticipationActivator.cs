/*
 * Shows per-reel respin anticipation visuals and plays the respin stop sound. The constructor
 * looks up a video and a background node for each reel by id and keeps an entry only when both
 * exist. Start shows one reel's pair, and StopAll returns every kept pair to its default state.
 * The sound plays at once when the last reel starts; for an earlier reel it is deferred to StopAll
 * through _soundOnStop.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin
{
    class Slot106RespinsAnticipationActivator
    {
        class Anticipator
        {
            public ControlNode Video;

            public ControlNode Background;
        }

        /// <summary>
        /// One slot per reel; reels missing either node stay null.
        /// </summary>
        private readonly Anticipator[] _anticipators;

        private readonly SoundPlayerNode _sound;

        private bool _soundOnStop;

        public Slot106RespinsAnticipationActivator(GameComponent scene, IReelsConfig reelConfig)
        {
            _anticipators = new Anticipator[reelConfig.ReelCount];
            for (int i = 0; i < reelConfig.ReelCount; i++)
            {
                var video = scene.FindById<ControlNode>($"reel_{i}_anticipation_respin_video");
                var background = scene.FindById<ControlNode>($"reel_{i}_anticipation_respin");
                if (video != null && background != null)
                {
                    _anticipators[i] = new Anticipator
                    {
                        Video = video,
                        Background = background
                    };
                }
            }
            _sound = scene.FindById<AbstractNode>("respins_stop").FindByType<SoundPlayerNode>()[0];
        }

        public void Start(int reel)
        {
            // Out-of-range reels and reels without both nodes are ignored, and the sound flag is
            // left unchanged for them.
            if (reel >= 0 && reel < _anticipators.Length && _anticipators[reel] != null)
            {
                _anticipators[reel].Video.PostStateMachineEvent("show");
                _anticipators[reel].Background.PostStateMachineEvent("show");
                // Example with 5 reels: Start(4) plays the sound now, while Start(2) only sets the
                // flag.
                if (reel == _anticipators.Length - 1)
                {
                    _sound.Play();
                }
                else
                {
                    _soundOnStop = true;
                }
            }
        }

        public void StopAll()
        {
            for (int i = 0; i < _anticipators.Length; i++)
            {
                if (_anticipators[i] != null)
                {
                    _anticipators[i].Video.PostStateMachineEvent("default");
                    _anticipators[i].Background.PostStateMachineEvent("default");
                }
            }
            // Stop before Play restarts the sound if it is still playing. Clearing the flag keeps
            // the next StopAll silent unless a non-last reel is started again.
            if (_soundOnStop)
            {
                _sound.Stop();
                _sound.Play();
            }
            _soundOnStop = false;
        }
    }
}
