/*
 * Builds lookup tables of static and animated icon components, and their sounds, from two scenes.
 * Plain icons are keyed by their parsed numeric index and super symbols by their ComplexIndex, all
 * in the same dictionaries. The constructor first collects plain icons and their sounds, then
 * looks up each super symbol by a formatted name. That order matters because CreateSymbolSound
 * skips an icon sound that is already stored. Icon tries the given index first and then falls back
 * to the ComplexIndex of the first super symbol with that Index. The virtual naming and wrapping
 * methods let subclasses change how components are found and wrapped.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Core.Icons {
    public class SymbolIconModel : IconModelBase, IIconModel {
        /// <summary>
        /// The placeholders are base name, height and width, in that order; for example, base name
        /// "s5" with Height 2 and Width 3 gives "s5_2x3".
        /// </summary>
        private const string SymbolNameFormat = "{0}_{1}x{2}";

        /// <summary>
        /// A ReadOnlyCollection wraps the list passed in without copying it, so later changes to
        /// that list show through here.
        /// </summary>
        public readonly IReadOnlyCollection<Symbol> Symbols;

        /// <summary>
        /// Plain icon indices and super symbol ComplexIndex values share these dictionaries, so
        /// Dictionary.Add throws ArgumentException when a symbol's ComplexIndex equals a key that
        /// is already stored.
        /// </summary>
        protected readonly IDictionary<int, GameComponent> _static = new Dictionary<int, GameComponent>();
        protected readonly IDictionary<int, GameComponent> _animated = new Dictionary<int, GameComponent>();
        protected readonly IDictionary<int, ISoundPlayerWrapper> _sounds = new Dictionary<int, ISoundPlayerWrapper>();

        /// <summary>
        /// The virtual hooks are called from this base constructor, so a derived class's overrides
        /// run before that class's own constructor body has set its fields.
        /// </summary>
        public SymbolIconModel(GameComponent iconsScene, GameComponent soundsScene, IIconNameConvention nameConvention, IList<Symbol> superSymbols, params string[] animationNames) {
            Symbols = new ReadOnlyCollection<Symbol>(superSymbols);
            CollectIcons(iconsScene.GetChildren().ToList(), soundsScene, nameConvention, animationNames);
            CollectSymbols(iconsScene, soundsScene, nameConvention, animationNames);
        }

        private void CollectIcons(IReadOnlyList<GameComponent> icons, GameComponent soundsScene, IIconNameConvention nameConvention, string[] animationNames) {
            foreach (var icon in icons) {
                CreateIcon(icon, nameConvention, animationNames);
            }

            // Distinct ensures that an index with both a static and an animated icon is looked up
            // for a sound only once; indices without a matching sound are skipped.
            foreach (var icon in _static.Keys.Concat(_animated.Keys).ToList().Distinct()) {
                var name = GetIconSoundName(icon, nameConvention);
                var sound = GetIconSound(soundsScene, name);

                if (sound != null) {
                    _sounds.Add(icon, sound);
                }
            }
        }

        private void CollectSymbols(GameComponent icons, GameComponent soundsScene, IIconNameConvention nameConvention, string[] animationNames) {
            foreach (var symbol in Symbols) {
                var staticName = GetStaticSymbolName(symbol, nameConvention);
                var animatedName = GetAnimatedSymbolName(symbol, nameConvention);

                CreateSymbol(symbol, icons, staticName, animatedName, animationNames);
                CreateSymbolSound(symbol, soundsScene, nameConvention);
            }
        }

        protected virtual string GetStaticIconName(int index, IIconNameConvention nameConvention) {
            return nameConvention.GetName(index, false);
        }

        protected virtual string GetAnimatedIconName(int index, IIconNameConvention nameConvention) {
            return nameConvention.GetName(index, true);
        }

        protected virtual string GetIconSoundName(int index, IIconNameConvention nameConvention) {
            return nameConvention.GetSoundName(index);
        }

        protected virtual string GetStaticSymbolName(Symbol symbol, IIconNameConvention nameConvention) {
            return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index, false), symbol.Height, symbol.Width);
        }

        protected virtual string GetAnimatedSymbolName(Symbol symbol, IIconNameConvention nameConvention) {
            return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index, true), symbol.Height, symbol.Width);
        }

        protected virtual string GetSymbolSoundName(Symbol symbol, IIconNameConvention nameConvention) {
            return string.Format(SymbolNameFormat, nameConvention.GetSoundName(symbol.Index), symbol.Height, symbol.Width);
        }

        protected virtual void CreateSymbol(Symbol symbol, GameComponent icons, string staticId, string animatedId, string[] animationNames) {
            // Symbols are stored under ComplexIndex, not Index, so they do not replace the plain
            // icon with the same Index.
            var index = symbol.ComplexIndex;
            var staticSymbol = icons.FindById<GameComponent>(staticId);
            var animatedSymbol = icons.FindById<GameComponent>(animatedId);

            if (staticSymbol != null) {
                var wrappedSymbol = CreateStaticSymbolWrap(symbol, staticSymbol);

                _static.Add(index, wrappedSymbol);
            }

            if (animatedSymbol != null) {
                var wrappedSymbol = CreateAnimatedSymbolWrap(symbol, animatedSymbol, animationNames);

                _animated.Add(index, wrappedSymbol);
            }
        }

        protected virtual void CreateIcon(GameComponent icon, IIconNameConvention nameConvention, string[] animationNames) {
            // Components without an id are ignored.
            if (string.IsNullOrEmpty(icon.Id)) {
                return;
            }

            // The pattern text is removed and the rest must parse as an int; for example, with a
            // static pattern "st_", id "st_7" gives index 7. The static pattern is tried first, so
            // an id that parses both ways is treated as static.
            if (int.TryParse(icon.Id.Replace(nameConvention.StaticIconPattern, string.Empty), out int index)) {
                if (!_static.ContainsKey(index)) {
                    var wrappedSymbol = CreateStaticIconWrap(index, icon);

                    _static.Add(index, wrappedSymbol);
                }
                else if (Debugger.IsAttached) {
                    Debugger.Break();
                }
            }
            else if (int.TryParse(icon.Id.Replace(nameConvention.AnimatedIconPattern, string.Empty), out index)) {
                if (!_animated.ContainsKey(index)) {
                    var wrappedSymbol = CreateAnimatedIconWrap(index, icon, animationNames);

                    _animated.Add(index, wrappedSymbol);
                }
                else if (Debugger.IsAttached) {
                    Debugger.Break();
                }
            }
        }

        /// <summary>
        /// Symbol wrapping delegates to icon wrapping with ComplexIndex, so overriding
        /// CreateStaticIconWrap also changes how symbols are wrapped.
        /// </summary>
        protected virtual GameComponent CreateStaticSymbolWrap(Symbol symbol, GameComponent staticSymol) {
            return CreateStaticIconWrap(symbol.ComplexIndex, staticSymol);
        }

        protected virtual GameComponent CreateStaticIconWrap(int index, GameComponent staticIcon) {
            return WrapIcon(staticIcon);
        }

        protected virtual GameComponent CreateAnimatedSymbolWrap(Symbol symbol, GameComponent animatedSymbol, string[] animationNames) {
            return CreateAnimatedIconWrap(symbol.ComplexIndex, animatedSymbol, animationNames);
        }

        /// <summary>
        /// Each name in animationNames is passed to CollectActions on the wrapped component.
        /// </summary>
        protected virtual GameComponent CreateAnimatedIconWrap(int index, GameComponent animatedIcon, string[] animationNames) {
            var wrappedSymbol = WrapIcon(animatedIcon);

            foreach (var actionName in animationNames) {
                CollectActions(wrappedSymbol, actionName, -1);
            }

            return wrappedSymbol;
        }

        /// <summary>
        /// If the found component is not itself a valid sound component, its first child is tried
        /// instead; null is returned when neither one qualifies or nothing has that id.
        /// </summary>
        private ISoundPlayerWrapper GetIconSound(GameComponent soundsScene, string soundId) {
            var sound = soundsScene.FindById<GameComponent>(soundId);

            if (sound == null) {
                return null;
            }

            if (!SoundPlayerWrapperBuilder.IsValideComponent(sound)) {
                if (!SoundPlayerWrapperBuilder.IsValideComponent(sound.GetChildren()[0])) {
                    return null;
                }

                return SoundPlayerWrapperBuilder.ToSoundWrapper(sound.GetChildren()[0]);
            }

            return SoundPlayerWrapperBuilder.ToSoundWrapper(sound);
        }

        private void CreateSymbolSound(Symbol symbol, GameComponent soundsScene, IIconNameConvention nameConvention) {
            // The plain icon sound is added under symbol.Index only when no sound is stored there
            // yet, so a sound collected earlier by CollectIcons is kept.
            var iconSoundName = GetIconSoundName(symbol.Index, nameConvention);
            var iconSound = GetIconSound(soundsScene, iconSoundName);

            if (iconSound != null && !_sounds.ContainsKey(symbol.Index)) {
                _sounds.Add(symbol.Index, iconSound);
            }

            var symbolSoundName = GetSymbolSoundName(symbol, nameConvention);
            var symbolSound = GetIconSound(soundsScene, symbolSoundName);

            // The symbol-specific sound is added under ComplexIndex with Add, which throws if that
            // key already holds a sound.
            if (symbolSound != null) {
                _sounds.Add(symbol.ComplexIndex, symbolSound);
            }
        }

        #region IIconModel

        /// <summary>
        /// Counts every static entry, including super symbols stored under ComplexIndex; reelIndex
        /// is not used.
        /// </summary>
        public virtual int IconCount(int reelIndex) {
            return _static.Count;
        }

        /// <summary>
        /// Example: if index 5 has no entry, and a super symbol with Index 5 has ComplexIndex 105,
        /// the component stored under 105 is returned. Null is returned when neither lookup finds a
        /// component; reelIndex is not used.
        /// </summary>
        public virtual GameComponent Icon(int iconIndex, bool animated, int reelIndex = 0) {
            var icon = GetIcon(iconIndex, animated);
            if (icon != null) {
                return icon;
            }

            var symbolIndex = GetSymbolIndex(iconIndex);
            if (symbolIndex >= 0) {
                return GetIcon(symbolIndex, animated);
            }

            return null;
        }

        private GameComponent GetIcon(int iconIndex, bool animated) {
            GameComponent icon;
            if (animated) {
                // TryGetValue leaves icon null when the key is missing, so the caller gets null
                // instead of an exception.
                _animated.TryGetValue(iconIndex, out icon);
            }
            else {
                _static.TryGetValue(iconIndex, out icon);
            }
            return icon;
        }

        private int GetSymbolIndex(int iconIndex) {
            // When several super symbols share an Index, the first one in Symbols wins.
            var symbol = Symbols.FirstOrDefault(symbol => symbol.Index == iconIndex);
            if (symbol != null) {
                return symbol.ComplexIndex;
            }
            return -1;
        }

        /// <summary>
        /// The index can be a plain icon index or a ComplexIndex, since both kinds of sound share
        /// one dictionary; a missing key gives null.
        /// </summary>
        public ISoundPlayerWrapper GetIconSound(int iconIndex) {
            _sounds.TryGetValue(iconIndex, out var sound);

            return sound;
        }

        #endregion
    }
}
