/*
 * Plays this slot's named sounds. Initialize looks up each sound node in the machine's sound scene
 * by id, wraps it and stores it under a Slot178SoundType, and PlaySound plays the stored wrapper.
 * Initialize must run before PlaySound, and only once.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Slot.Slot.Slot178
{
    internal class Slot178SoundComponent : SlotComponent
    {
        /// <summary>
        /// Holds one wrapper per registered sound type; ten types are registered.
        /// </summary>
        readonly Dictionary<Slot178SoundType, ISoundPlayerWrapper> _sounds = new Dictionary<Slot178SoundType, ISoundPlayerWrapper>();
        
        public override void Initialize()
        {
            base.Initialize();
            // Sounds come from MachineEnvironment.SoundsScene, so the environment must be
            // available when Initialize runs.
            InitializeSounds(MachineEnvironment.SoundsScene);
        }

        void InitializeSounds(GameComponent soundSceneObject)
        {
            // Dictionary.Add throws on a repeated key, so a second InitializeSounds call fails on
            // the first entry.
            _sounds.Add(Slot178SoundType.BurstWildTransiton, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_transition_33_sound")));
            _sounds.Add(Slot178SoundType.MightyCashTrigger, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_trigger")));
            _sounds.Add(Slot178SoundType.MightyCashWin, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_win")));
            _sounds.Add(Slot178SoundType.RespinJpMini, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_mini")));
            _sounds.Add(Slot178SoundType.RespinJpMinor, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_minor")));
            _sounds.Add(Slot178SoundType.RespinJpMajor, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_major")));
            _sounds.Add(Slot178SoundType.RespinJpSuper, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_super")));
            _sounds.Add(Slot178SoundType.RespinJpGrand, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_grand")));
            _sounds.Add(Slot178SoundType.RespinCoinsFly, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("respin_coins_fly")));
            _sounds.Add(Slot178SoundType.MightyCashLanding, TelmeRia.Shared.Utils.GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_landing")));
        }
        
        /// <summary>
        /// A type with no registered wrapper throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        public void PlaySound(Slot178SoundType soundType) => TelmeRia.Shared.Utils.PlaySound(_sounds[soundType]);
    }
}
