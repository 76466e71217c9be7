/*
 * Refreshes a reel's drawable ids once enough of its symbols have reported that they are ready.
 * Each entity marked CalculationReady adds one to a per-reel counter and then loses the marker.
 * When a reel's counter reaches the configured line count, the counter resets and every entity on
 * that reel with an EnumerationIndex gets a new drawable id from the icon enumerator.
 */
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.EntityTools;
using System;
using System.Collections.Generic;

namespace ReelsEngine.Systems
{
    public class UpdateIconSystem : AbstractSystem
    {
        private readonly Filter _symbolsFilter;
        private readonly IArrayHolder<Entity> _symbols;
        private readonly IArrayHolder<Entity> _reelSymbols;

        private readonly IIconEnumerator _iconEnumerator;
        private readonly IReelsConfig _config;
        
        private readonly EntityComponentCollection _components;
        
        /// <summary>
        /// One counter per reel, sized from ReelCount and indexed by each entity's ReelIndex; the
        /// counters keep their values between updates.
        /// </summary>
        private readonly int[] _reelMask;

        public UpdateIconSystem(Engine entitiesEngine, IIconEnumerator iconEnumerator, IReelsConfig config, EntityComponentCollection components)
            : base(entitiesEngine) {

            _iconEnumerator = iconEnumerator;
            _config = config;
            _components = components;
            _reelMask = new int[config.ReelCount];

            // Only entities with calculation ready component are adopted
            _symbolsFilter = entitiesEngine.GetFilterByIndex(_components.CalculationReady);
            _symbols = entitiesEngine.GetEntities(_symbolsFilter);
            _reelSymbols = entitiesEngine.GetEntities(entitiesEngine.GetFilterByIndex(_components.EnumerationIndex));
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _symbols.Array) {
                var reel = entity.Get(_components.ReelIndex);
                // The counter is pre-incremented and then compared with LineCount. With 3 lines,
                // the third ready entity on reel 1 triggers the refresh and sets that counter back
                // to 0.
                if (++_reelMask[reel] == _config.LineCount) {
                    _reelMask[reel] = 0;

                    // The number of valid symbols for reel has been reached, we want to recalculate drawableId's
                    UpdateDrawableIconsID(_reelSymbols.Array, reel);
                }
                // Removing the marker ensures each ready entity is counted only once.
                entity.Remove(_components.CalculationReady);
            }
        }

        /// <summary>
        /// Scans all entities with an EnumerationIndex and reassigns the drawable id of those on
        /// the given reel from the icon enumerator, leaving their enumeration index unchanged.
        /// </summary>
        private void UpdateDrawableIconsID(Entity[] entities, Int32 reel)
        {
            for (int i = 0; i < entities.Length; i++)
            {
                if (reel == entities[i].Get(_components.ReelIndex))
                {
                    var index = entities[i].Get(_components.EnumerationIndex);
                    var drawableId = _iconEnumerator.GetNext(reel, index);
                    entities[i].Set(_components.DrawableIndex, drawableId);
                }

            }
        }
    }
}
