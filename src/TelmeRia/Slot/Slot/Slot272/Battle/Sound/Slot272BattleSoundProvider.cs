/*
 * Plays the battle's sounds. One-shot sounds and looping spin sounds come from nodes in the sound
 * scene, which are looked up lazily on first use. Spin sounds are driven by state machine events
 * instead of direct Play calls. Ready and win lines go through two Slot272HunterSoundProvider
 * instances, each holding a list of sound variants per hunter, and play one variant chosen at
 * random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Scene;
using Slots.Common.Utils.Machines;
using Monosyne.Ext;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Sound
{
    internal class Slot272BattleSoundProvider
    {
        private readonly Lazy<SoundPlayerNode> _hunterAppearSound;
        private readonly Lazy<SoundPlayerNode> _monsterAppearSound;
        private readonly Lazy<AbstractNode> _hunterReelSpinSound;
        private readonly Lazy<AbstractNode> _monsterReelSpinSound;
        private readonly Lazy<SoundPlayerNode> _hunterReelStopSound;
        private readonly Lazy<SoundPlayerNode> _monsterReelStopSound;
        private readonly Lazy<SoundPlayerNode> _reviveSound;
        private readonly Lazy<SoundPlayerNode> _posterAppearSound;
        private readonly Slot272HunterSoundProvider _hunterReadySoundProvider;
        private readonly Slot272HunterSoundProvider _hunterWinSoundProvider;

        private const string HunterReadySoundTemplate = "randomSoundSlayer{0}_ready";
        private const string HunterWinSoundTemplate = "randomSoundSlayer{0}_win";

        public Slot272BattleSoundProvider(ISlot272BattleConfig battleConfig, ISlotSceneProvider slotSceneProvider)
        {
            _hunterAppearSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("slayer_appears")));
            _monsterAppearSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("beast_appears")));
            _hunterReelSpinSound = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("reels_slayer_spin"));
            _monsterReelSpinSound = new Lazy<AbstractNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("reels_monster_spin"));
            _hunterReelStopSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("stop_slayer_reel")));
            _monsterReelStopSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("stop_monster_reel")));
            _reviveSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("transform_to_slayer")));
            _posterAppearSound = new Lazy<SoundPlayerNode>(() => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("appears_poster_above_reels")));

            // One list of variants per configured hunter, indexed by the hunter number passed to
            // PlayRandomSound.
            _hunterReadySoundProvider = new Slot272HunterSoundProvider(slotSceneProvider, battleConfig.Hunters.Count, HunterReadySoundTemplate);
            _hunterWinSoundProvider = new Slot272HunterSoundProvider(slotSceneProvider, battleConfig.Hunters.Count, HunterWinSoundTemplate);
        }

        public void PlayHunterReadySound(int hunterIndex)
        {
            _hunterReadySoundProvider.PlayRandomSound(hunterIndex);
        }

        public void PlayHunterWinSound(int hunterIndex)
        {
            _hunterWinSoundProvider.PlayRandomSound(hunterIndex);
        }

        public void PlayHunterAppearSound()
        {
            Utils.PlaySound(_hunterAppearSound.Value);
        }

        public void PlayMonsterAppearSound()
        {
            Utils.PlaySound(_monsterAppearSound.Value);
        }
        
        public void StartHunterReelSpinSound()
        {
            // "stop_sound" is posted before "sound", so a spin sound that is already running is
            // stopped and started again.
            _hunterReelSpinSound.Value.PostStateMachineEvent("stop_sound");
            _hunterReelSpinSound.Value.PostStateMachineEvent("sound");
        }

        public void StopHunterReelSpinSound()
        {
            _hunterReelSpinSound.Value.PostStateMachineEvent("stop_sound");
        }

        public void StartMonsterReelSpinSound()
        {
            _monsterReelSpinSound.Value.PostStateMachineEvent("stop_sound");
            _monsterReelSpinSound.Value.PostStateMachineEvent("sound");
        }

        public void StopMonsterReelSpinSound()
        {
            _monsterReelSpinSound.Value.PostStateMachineEvent("stop_sound");
        }

        public void PlayHunterReelStopSound()
        {
            Utils.PlaySound(_hunterReelStopSound.Value);
        }

        public void PlayMonsterReelStopSound()
        {
            Utils.PlaySound(_monsterReelStopSound.Value);
        }

        public void PlayReviveSound()
        {
            Utils.PlaySound(_reviveSound.Value);
        }

        public void PlayPosterAppearSound()
        {
            Utils.PlaySound(_posterAppearSound.Value);
        }
    }

    /// <summary>
    /// Holds sound variants for each hunter, built on first play from count and template, and plays
    /// one at random.
    /// </summary>
    internal class Slot272HunterSoundProvider
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Lazy<List<List<SoundPlayerNode>>> _randomSounds;

        public Slot272HunterSoundProvider(ISlotSceneProvider slotSceneProvider, int count, string template)
        {
            _slotSceneProvider = slotSceneProvider;
            _randomSounds = new Lazy<List<List<SoundPlayerNode>>>(() => GetHunterRandomSounds(count, template));
        }

        private List<List<SoundPlayerNode>> GetHunterRandomSounds(int count, string template) 
        {
            var sounds = new List<List<SoundPlayerNode>>();

            for (var i = 0; i < count; i++)
            {
                sounds.Add(GetRandomSounds(template, i));
            }

            return sounds;
        }

        private List<SoundPlayerNode> GetRandomSounds(string template, int index)
        {
            // For template "randomSoundSlayer{0}_ready" and index 1, the pattern is
            // "randomSoundSlayer1_ready_{0}", which matches the numbered variant nodes.
            var pattern = string.Format(template, index) + "_{0}";

            // Variants are searched in the slot scene, unlike the other sounds, which come from
            // the sound scene.
            return _slotSceneProvider.SlotScene
                .FindAllByPattern<AbstractNode>(pattern)
                .Select(x => UtilsV3.GetSound(x))
                .ToList();
        }

        public void PlayRandomSound(int hunterIndex)
        {
            // An index outside the configured hunters is ignored.
            if (hunterIndex < 0 || hunterIndex >= _randomSounds.Value.Count)
            {
                return;
            }

            // All of this hunter's variants are stopped first, so only the newly chosen one is
            // heard.
            _randomSounds.Value[hunterIndex].ForEach(x => x.Stop());
            _randomSounds.Value[hunterIndex].RandomElement().Play();
        }
    }    
}
