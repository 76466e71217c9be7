using System;
using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// Put ahead of the reel stops: from its begin on, the stop sound is restarted each time a reel
    /// stops, until the whole slot has stopped. The action itself ends at once.
    /// </summary>
    public class ReelStopSoundAction : FuncIntervalAction
    {
        public ReelStopSoundAction(IReelEngine engine, ISoundPlayerWrapper sound)
            : base(() => Listen(engine, sound))
        {
        }

        private static void Listen(IReelEngine engine, ISoundPlayerWrapper sound)
        {
            if (sound == null)
            {
                return;
            }

            Action<int> onReelStoped = reel =>
            {
                sound.Stop();
                sound.Play();
            };
            Action onSlotsStoped = null;
            onSlotsStoped = () =>
            {
                engine.ReelStoped -= onReelStoped;
                engine.SlotsStoped -= onSlotsStoped;
            };
            engine.ReelStoped += onReelStoped;
            engine.SlotsStoped += onSlotsStoped;
        }
    }
}
