using System.Collections.Generic;
using System.Linq;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Icon model of a V3 icons scene: each child whose id is the static or animated name pattern
    /// followed by a number is the icon of that number (icon_0 is icon 0), wrapped; animated icons
    /// collect the animation names, told which icon they belong to. Each icon's sound is the
    /// sounds-scene node named by the convention (or its first child).
    /// </summary>
    public class RightIconModel : IconModelBase, IIconModel
    {
        protected readonly Dictionary<int, GameComponent> _static = new Dictionary<int, GameComponent>();
        protected readonly Dictionary<int, GameComponent> _animated = new Dictionary<int, GameComponent>();
        protected readonly Dictionary<int, ISoundPlayerWrapper> _sounds = new Dictionary<int, ISoundPlayerWrapper>();

        public RightIconModel(GameComponent iconsScene, GameComponent soundsScene, IIconNameConvention nameConvention, params string[] animationNames)
        {
            foreach (var icon in iconsScene.GetChildren().ToList())
            {
                CreateIcon(icon, nameConvention, animationNames);
            }

            foreach (var index in _static.Keys.Concat(_animated.Keys).Distinct().ToList())
            {
                var sound = FindSound(soundsScene, nameConvention.GetSoundName(index));
                if (sound != null)
                {
                    _sounds.Add(index, sound);
                }
            }
        }

        /// <summary>
        /// Children without an id, or whose id is no pattern and number, are not icons; the first
        /// child found for a number is kept.
        /// </summary>
        private void CreateIcon(GameComponent icon, IIconNameConvention nameConvention, string[] animationNames)
        {
            if (string.IsNullOrEmpty(icon.Id))
            {
                return;
            }

            if (TryGetIndex(icon.Id, nameConvention.StaticIconPattern, out var index))
            {
                if (!_static.ContainsKey(index))
                {
                    _static.Add(index, WrapIcon(icon));
                }
            }
            else if (TryGetIndex(icon.Id, nameConvention.AnimatedIconPattern, out index) && !_animated.ContainsKey(index))
            {
                var wrapped = WrapIcon(icon);
                foreach (var animationName in animationNames)
                {
                    CollectActions(wrapped, animationName, index);
                }

                _animated.Add(index, wrapped);
            }
        }

        private static bool TryGetIndex(string id, string pattern, out int index)
        {
            index = -1;
            return id.StartsWith(pattern) && int.TryParse(id.Substring(pattern.Length), out index);
        }

        private static ISoundPlayerWrapper FindSound(GameComponent soundsScene, string soundId)
        {
            var sound = soundsScene?.FindById<GameComponent>(soundId);
            if (sound == null)
            {
                return null;
            }

            if (SoundPlayerWrapperBuilder.IsValideComponent(sound))
            {
                return sound.ToSoundWrapper();
            }

            var first = sound.GetChildren().FirstOrDefault();
            return first != null && SoundPlayerWrapperBuilder.IsValideComponent(first) ? first.ToSoundWrapper() : null;
        }

        /// <summary>
        /// The number of static icons; reelIndex is not used.
        /// </summary>
        public virtual int IconCount(int reelIndex)
        {
            return _static.Count;
        }

        /// <summary>
        /// The icon of that number, or null when the scene has none; reelIndex is not used.
        /// </summary>
        public virtual GameComponent Icon(int iconIndex, bool animated, int reelIndex = 0)
        {
            (animated ? _animated : _static).TryGetValue(iconIndex, out var icon);
            return icon;
        }

        /// <summary>
        /// Null when the icon has no sound.
        /// </summary>
        public virtual ISoundPlayerWrapper GetIconSound(int iconIndex)
        {
            _sounds.TryGetValue(iconIndex, out var sound);
            return sound;
        }
    }
}
