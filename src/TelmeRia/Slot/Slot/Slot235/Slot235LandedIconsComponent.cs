/*
 * Plays landing feedback when reels stop. For each stopped reel it finds that reel's icons of
 * interest in the current response, starts an "anticipation" animation on each one and plays a
 * matching sound. Sounds are looked up once at Initialize: one for each entry of the hunter icon
 * map, plus key 4, which uses the first monster icon. A Stop message stops all reel animations.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235LandedIconsComponent : ListenerSlotComponent, 
        IListener<Stop>
    {
        private const string SoundPattern = "icon_landing_{0}_sound";

        private readonly IDictionary<int, ISoundPlayerWrapper> _sounds = new Dictionary<int, ISoundPlayerWrapper>();

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.ReelEngine.ReelStoped += OnReelStopped;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.ReelEngine.ReelStoped -= OnReelStopped;
            base.Unsubscribe();
        }


        public override void Initialize()
        {
            base.Initialize();
            FindSounds();
        }

        private void FindSounds()
        {
            foreach (var icon in Slot235Constants.HunterIcons)
            {
                _sounds.Add(icon.Key, GetSoundFromIcon(icon.Value));
            }

            // Key 4 matches the reel id that OnReelStopped handles separately, so that reel plays
            // the monster icon sound.
            _sounds.Add(4, GetSoundFromIcon(Slot235Constants.MonsterIconIds[0]));
        }

        private ISoundPlayerWrapper GetSoundFromIcon(int iconId)
        {
            return MachineEnvironment.SoundsScene.FindById<ControlNode>(string.Format(SoundPattern, iconId))
                .GetSound().ToSoundWrapper();
        }

        private void OnReelStopped(int id)
        {
            IList<IconIndex> icons;
            // Reel 4 looks for icon 16 first and falls back to the monster icons only when none is
            // found; every other reel id indexes HunterIcons.
            if (id == 4)
            {
                icons = CurrentResponse.FindIcons(16);
                if (icons.IsNullOrEmpty())
                {
                    icons = CurrentResponse.FindIcons(Slot235Constants.MonsterIconIds);
                }
            }

            else
            {
                icons = CurrentResponse.FindIcons(Slot235Constants.HunterIcons[id]);
            }

            foreach (IconIndex icon in icons)
            {
                // During a respin, icons that were sticky in the previous response are skipped, so
                // only newly landed icons animate.
                if (PreviousResponse.ReSpinCount == 0 || !PreviousResponse.FromStickyIndexes().Contains(icon))
                {
                    Entity entity = MachineEnvironment.ReelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                    MachineEnvironment.ReelEngine.StartAnimation(entity, "anticipation", null);
                    // The reel-4 sound plays only when the previous response had free spins; other
                    // reels always play it, once per matching icon.
                    if (id != 4 || PreviousResponse.TotalFreeSpins > 0)
                    {
                        _sounds[id]?.Play();
                    }
                }
            }
        }

        public void Handle(Stop message)
        {
            MachineEnvironment.ReelEngine.StopAllAnimations();
        }
    }
}
