/*
 * Copies entity cache values from one reel position to others when the source position is cached.
 * Map records that a referencing position should receive the value of a source position. Update
 * looks for entities marked Cached, reads their source position and clears the mark. For each
 * source that has recorded references, it copies the cache entry to every referencing position and
 * then forgets those references. ClearReferences drops all pending mappings without copying
 * anything.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.Components;
using ReelsEngine.EntityTools;

namespace ReelsEngine.Systems
{
    public class EntityCacheMappingSystem : AbstractSystem
    {
        /// <summary>
        /// Maps each source position to the set of positions that should receive its cache value.
        /// </summary>
        private readonly IDictionary<EntityCachePosition, ISet<EntityCachePosition>> _references;
        private readonly IArrayHolder<Entity> _cachedHolder;

        private readonly IEntityCache _entityCache; 

        private readonly EntityComponentCollection _components;

        public EntityCacheMappingSystem(Engine engine, IEntityCache entityCache, EntityComponentCollection components) : base(engine)
        {
            _references = new Dictionary<EntityCachePosition, ISet<EntityCachePosition>>();
            _entityCache = entityCache;
            _components = components;

            var cachedFilter = engine.GetFilterByIndex(_components.Cached);
            _cachedHolder = engine.GetEntities(cachedFilter);
        }

        public void Map(int reelIndex, int lineIndex, int referencingReelIndex, int referencingLineIndex) {
            var position = new EntityCachePosition(reelIndex, lineIndex);
            var referencingPosition = new EntityCachePosition(referencingReelIndex, referencingLineIndex);

            ISet<EntityCachePosition> referencingPositions;
            // A set is created the first time a source position is mapped; after that, referencing
            // positions are added to the same set, so a duplicate mapping has no extra effect.
            if (!_references.TryGetValue(position, out referencingPositions))
            {
                referencingPositions = new HashSet<EntityCachePosition>();
                _references[position] = referencingPositions;
            }
             referencingPositions.Add(referencingPosition);
        }

        public void ClearReferences() {
            _references.Clear();
        }
     
        public override void Update(GameTime time)
        {
            foreach (var entity in _cachedHolder.Array)
            {
                var position = entity.Get(_components.Cached);

                // Removing the marker means each cache event is handled in only one Update.
                entity.Remove(_components.Cached);

                /* Get referencing positions*/
                ISet<EntityCachePosition> referencingPositions;
                _references.TryGetValue(position, out referencingPositions);
                /* If the cell receives some references, we copy current value to referenced positions*/
                if (referencingPositions != null)
                {
                    foreach (var referencingPosition in referencingPositions)
                    {
                        _entityCache[referencingPosition.ReelIndex, referencingPosition.LineIndex] =
                            _entityCache[position.ReelIndex, position.LineIndex];
                    }
                    // Dropping the entry makes each mapping apply only once; a position must be
                    // mapped again to copy on a later cache event.
                    _references.Remove(position);
                }
            }
        }
    }
}
