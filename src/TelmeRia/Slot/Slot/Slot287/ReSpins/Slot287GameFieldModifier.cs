/*
 * Rewrites icons on stopped reels. Every change goes through SubstituteIcon, which swaps the icon
 * on a reel engine and then sets the entity's drawable index so the drawn sprite matches. Each
 * batch of swaps ends with RemoveSubstitutedIcons, which stops the engine's animations and removes
 * entities carrying the substitute marker. Engine 0 is the main field. RemoveIcon instead works on
 * engine line+1, treating each row as its own engine.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne.Ext.Utils;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot287.ReSpins {
    internal class Slot287GameFieldModifier : IGameFieldModifier {
        private readonly IMultiReelEngine                  _slotEngines;
        private readonly ReplaceableIconFactory            _factory;
        private readonly Slot287IconsConfig              _iconsConfig;

        public Slot287GameFieldModifier(IMultiReelEngine slotEngines, Slot287CommonConfig commonConfig, Slot287IconsConfig iconsConfig) {
            _slotEngines = slotEngines;
            _iconsConfig = iconsConfig;
            // The factory is sized by the configured reel count, not by the engine's reel config
            // that the loops use.
            _factory     = new ReplaceableIconFactory(commonConfig.ReelCount);
        }

        public void SetRandomIcons() {
            var reelConfig = _slotEngines.ReelEngines[0].ReelConfig;
            for (var reel = 0; reel < reelConfig.ReelCount; reel++) {
                for (var line = 0; line < reelConfig.LineCount; line++) {
                    // The random id is drawn between the first and last entries of RegularIconIds.
                    // Any id in that span can come out, not only ids listed in it.
                    SubstituteIcon(_factory.Create(reel, line, RandomUtils.Next(_iconsConfig.RegularIconIds.First(), _iconsConfig.RegularIconIds.Last())));
                }
            }
            RemoveSubstitutedIcons();
        }

        /// <summary>
        /// Each listed id is replaced by the id plus offset; for example, offset 100 turns every
        /// icon 3 into icon 103.
        /// </summary>
        public void SubstituteList(IList<int> originalIcons, int offset) {
            foreach (var iconId in originalIcons) {
                SubstituteAllInstances(iconId, iconId + offset);
            }
        }

        private void SubstituteAllInstances(int originalIconId, int targetIconId) {
            var reelConfig = _slotEngines.ReelEngines[0].ReelConfig;
            for (var reel = 0; reel < reelConfig.ReelCount; reel++) {
                // Starting at -1 also covers the row above the visible lines, but only where the
                // entity cache holds an entity.
                for (var line = -1; line < reelConfig.LineCount; line++) {
                    if (_slotEngines.ReelEngines[0].EntityCache.TryGet(reel, line, out var _) &&
                        _slotEngines.ReelEngines[0].GetStopedIconIndex(reel, line) == originalIconId) {
                        SubstituteIcon(_factory.Create(reel, line, targetIconId));
                    }
                }
            }
            RemoveSubstitutedIcons();
        }

        public void ClearChips(IList<int> chips) { }
        
        public void RemoveIcon(int reel, int line) {
            SubstituteIcon(_factory.Create(reel, 0, _iconsConfig.EmptyIconId), line+1);
            RemoveSubstitutedIcons(line+1);
        }
        
        /// <summary>
        /// The entity and its current icon are read before SubstituteEntity runs. The drawable
        /// index is set afterwards so the rendered icon follows the new id.
        /// </summary>
        private void SubstituteIcon(ReplaceableIcon substitutedIcon, int engineId = 0) {
            var reelEngine     = _slotEngines.ReelEngines[engineId];
            var entity         = reelEngine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
            var stopindIconId  = reelEngine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);
            reelEngine.SubstituteEntity(substitutedIcon.ReelId, substitutedIcon.LineId, stopindIconId, substitutedIcon.IconId);
            var drawableIndex  = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            entity.Set(drawableIndex, substitutedIcon.IconId);
        }

        /// <summary>
        /// Stops animations before removing the marked entities, so no animation is left running on
        /// a removed entity.
        /// </summary>
        private void RemoveSubstitutedIcons(int engineId = 0) {
            var engine = _slotEngines.ReelEngines[engineId];
            engine.StopAllAnimations();
            engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
