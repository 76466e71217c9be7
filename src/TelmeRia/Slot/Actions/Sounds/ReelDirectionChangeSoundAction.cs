using System;
using Monosyne.Actions;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;

namespace TelmeRia.Slot.Actions.Sounds
{
    /// <summary>
    /// From its begin on, plays the sound the next time a reel changes direction (its bounce on
    /// landing). The action itself ends at once.
    /// </summary>
    public class ReelDirectionChangeSoundAction : FuncIntervalAction
    {
        public ReelDirectionChangeSoundAction(IReelEngine engine, ISoundPlayerWrapper sound)
            : base(() => Listen(engine, sound))
        {
        }

        private static void Listen(IReelEngine engine, ISoundPlayerWrapper sound)
        {
            if (sound == null)
            {
                return;
            }

            Action<int> onDirectionChange = null;
            onDirectionChange = reel =>
            {
                engine.ReelDirectionChange -= onDirectionChange;
                sound.Play();
            };
            engine.ReelDirectionChange += onDirectionChange;
        }
    }
}
