/*
 * Picks new symbols for reel entities that have just wrapped around. Update reads the
 * RelocatedFlag set by PortalSystem, shifts the entity's enumeration index by the line count in
 * the wrap direction, and asks the icon enumerator for the drawable id at the new index.
 * SetDrawableId lets callers override the drawable id of one entity, chosen by its reel and
 * enumeration index.
 */
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.EntityTools;
using System;

namespace ReelsEngine.Systems
{
    public class SymbolPlacementSystem : AbstractSystem
    {
        private readonly IArrayHolder<Entity> _relocatedHolder;
        private readonly IIconEnumerator _iconEnumerator;
        private readonly InternalReelsConfig _config;
        private readonly EntityComponentCollection _components;

        public SymbolPlacementSystem(Engine engine, IIconEnumerator iconEnumerator, InternalReelsConfig config, EntityComponentCollection components) : base(engine)
        {
            _iconEnumerator = iconEnumerator;
            _config = config;
            _components = components;
            var relocatedFilter = engine.GetFilterByIndex(_components.ReelIndex, _components.EnumerationIndex, _components.RelocatedFlag, _components.DrawableIndex);
            _relocatedHolder = engine.GetEntities(relocatedFilter);
        }

        public void SetDrawableId(int drawableId, int groupId, uint enumerationId)
        {
            foreach (var entity in _relocatedHolder.Array)
            {
                if (groupId == entity.Get(_components.ReelIndex) && enumerationId == entity.Get(_components.EnumerationIndex))
                {
                    entity.Set(_components.DrawableIndex, drawableId);
                    // Stops at the first match, so only one entity is changed even if several
                    // share the same reel and enumeration index.
                    break;
                }
            }
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _relocatedHolder.Array)
            {
                var relocate = entity.Get(_components.RelocatedFlag);
                // A zero flag means the entity did not wrap this update, and its index and
                // drawable are left unchanged.
                if (relocate != 0) {
                    var index = entity.Get(_components.EnumerationIndex);
                    if (relocate > 0)
                    {
                        // With 4 lines, an entity at index 7 that wraps forward moves to index 11,
                        // one full set of lines further along the reel's enumeration.
                        index += (uint)_config.LineCount;
                    }
                    else if (relocate < 0)
                    {
                        index -= (uint)_config.LineCount; 
                    }
                    var groupId = entity.Get(_components.ReelIndex);
                    var drawableId = _iconEnumerator.GetNext(groupId, index);
                    // The index and the drawable id are written together, so the drawable set here
                    // matches the updated enumeration index.
                    entity.Set(_components.EnumerationIndex, index);
                    entity.Set(_components.DrawableIndex, drawableId);
                }
            }
        }
    }
}
