/*
 * Maps three respin sound types to sound players, found by node id in the sound scene, and plays
 * them on request.
 */
using System.Collections.Generic;
using System.Linq;
using static TelmeRia.Shared.Utils;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170SoundHelper
    {
        readonly Dictionary<ReSpinSoundType, ISoundPlayerWrapper> _sounds = new Dictionary<ReSpinSoundType, ISoundPlayerWrapper>();

        public Slot170SoundHelper(GameComponent soundSceneObject)
        {
            // If a node id is not found, the null-conditional chain stores null for that type
            // instead of throwing here.
            _sounds.Add(ReSpinSoundType.ReSpinStarting, soundSceneObject.FindById("respin_start_sound")?.GetChildren().FirstOrDefault().ToSoundWrapper());
            _sounds.Add(ReSpinSoundType.FastCashLanding, soundSceneObject.FindById("icon_landing_21_sound")?.GetChildren().FirstOrDefault().ToSoundWrapper());
            _sounds.Add(ReSpinSoundType.QuickHitLanding, soundSceneObject.FindById("icon_special_moon")?.GetChildren().FirstOrDefault().ToSoundWrapper());
        }

        public void PlaySound(ReSpinSoundType soundType)
        {
            // A type that was not added in the constructor throws KeyNotFoundException.
            _sounds[soundType].PlaySound();
        }
    }
}
