using System.Collections.Generic;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Sound cues for this machine, looked up once by scene id when the component initializes.
    /// </summary>
    internal class Slot178SoundComponent : SlotComponent
    {
        readonly Dictionary<Slot178SoundType, ISoundPlayerWrapper> _sounds = new Dictionary<Slot178SoundType, ISoundPlayerWrapper>();
        
        public override void Initialize()
        {
            base.Initialize();
            // The sound scene must exist before Initialize runs, because every cue is looked up in
            // it here.
            InitializeSounds(MachineEnvironment.SoundsScene);
        }

        /// <summary>
        /// Each sound type can be added only once, because Dictionary.Add throws on a duplicate
        /// key.
        /// </summary>
        void InitializeSounds(GameComponent soundSceneObject)
        {
            _sounds.Add(Slot178SoundType.IconTransition, GetSoundWrapper(soundSceneObject.FindById("icon_transition_33_sound")));
            _sounds.Add(Slot178SoundType.IconTrigger, GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_trigger")));
            _sounds.Add(Slot178SoundType.Win, GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_win")));
            _sounds.Add(Slot178SoundType.CoinsMini, GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_mini")));
            _sounds.Add(Slot178SoundType.CoinsMinor, GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_minor")));
            _sounds.Add(Slot178SoundType.CoinsMajor, GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_major")));
            _sounds.Add(Slot178SoundType.CoinsSuper, GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_super")));
            _sounds.Add(Slot178SoundType.CoinsGrand, GetSoundWrapper(soundSceneObject.FindById("icon_jp_coins_grand")));
            _sounds.Add(Slot178SoundType.CoinsFly, GetSoundWrapper(soundSceneObject.FindById("respin_coins_fly")));
            _sounds.Add(Slot178SoundType.IconLanding, GetSoundWrapper(soundSceneObject.FindById("icon_mighty_cash_landing")));
        }
        
        /// <summary>
        /// A sound type that was never registered throws KeyNotFoundException from the indexer.
        /// </summary>
        public void PlaySound(Slot178SoundType soundType) => TelmeRia.Shared.Utils.PlaySound(_sounds[soundType]);
    }
}
