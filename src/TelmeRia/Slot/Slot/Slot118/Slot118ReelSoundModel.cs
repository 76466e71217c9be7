/*
 * Wraps a default reel sound model so that mini-slot zones use their own sound branch. SwitchSound
 * records the zone, turns the "minislot" branch of the sound scene on for a mini-slot zone or off
 * for zone 0, and then stops every sound player under it. GetStartSpinSound delegates to the
 * default model in zone 0 and otherwise picks a spin sound named after the zone.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Components.Sounds;
using ContentSystem.Scenes;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118ReelSoundModel : CustomAnticipatorsReelSoundModel
    {
        private readonly GameComponent _soundScene;
        private GameComponent _miniSlotSounds;
        /// <summary>
        /// Looked up lazily by id and cached, so the sound scene must contain the node before first
        /// use.
        /// </summary>
        protected GameComponent MiniSlotSounds
            => _miniSlotSounds ?? (_miniSlotSounds = _soundScene.FindById("minislot"));
        protected int _slotIndex;
        protected SceneVersion _sceneVersion;

        public Slot118ReelSoundModel(IReelSoundModel defaultModel,
            List<Dictionary<int, ISoundPlayerWrapper>> anticipators, GameComponent soundScene, SceneVersion sceneVersion)
            : base(defaultModel, anticipators)
        {
            _soundScene = soundScene;
            _sceneVersion = sceneVersion;
        }

        public void SwitchSound(int slotIndex)
        {
            _slotIndex = slotIndex;
            // Zone 0 hides and deinitializes the branch only if it is initialized, so repeated
            // calls for zone 0 do nothing extra.
            if (_slotIndex == 0)
            {
                if (MiniSlotSounds.IsInitialized)
                {
                    MiniSlotSounds.Hidden = true;
                    MiniSlotSounds.Deinitialize();
                }
            }
            else
            {
                if (!MiniSlotSounds.IsInitialized)
                {
                    // The field is already filled here because the property getter ran in the
                    // condition above.
                    _miniSlotSounds.Initialize();
                    MiniSlotSounds.Hidden = false;
                }
            }

            // Runs on every switch, so no mini-slot sound keeps playing across a zone change.
            StopSounds();
        }

        private void StopSounds()
        {
            foreach (var sound in MiniSlotSounds.FindByType<SoundPlayerNode>().Select(sound => SoundPlayerWrapperBuilder.ToSoundWrapper(sound)))
            {
                sound.Stop();
            }
        }

        public override ISoundPlayerWrapper GetStartSpinSound()
        {
            if (_slotIndex == 0)
            {
                return _defaultModel.GetStartSpinSound();
            }

            // The name uses the zone plus one; zone 1 asks for "reels_spin_2".
            return TelmeRia.Shared.Utils.GetSound(MiniSlotSounds.BfSearch($"reels_spin_{_slotIndex + 1}")).ToSoundWrapper();
        }
    }
}
