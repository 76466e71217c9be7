/*
 * Finishes braking for reel symbols. Each entity carrying AfterBraking, FinalPosition, ReelIndex
 * and Position is snapped to its final position, given new enumeration and drawable indices, and
 * stored in the shared EntityCache at its reel and row. The stop components that
 * BrakingCalculationSystem attached are removed afterwards; removing AfterBraking also takes the
 * entity out of this system's filter, so it is handled once. Stopped entities are counted per
 * reel, and ReelStoped fires each time a reel's count reaches LineCount.
 */
using System;

using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;

namespace ReelsEngine.Systems
{
    public class AfterBrakingSystem : AbstractSystem, IEntityCacheProvider
    {
        #region Members

        private readonly IArrayHolder<Entity> _symbols;
        private readonly InternalReelsConfig _config;
        private readonly IIconEnumerator _enumerator;
        private readonly EntityComponentCollection _components;
        /// <summary>
        /// Per-reel count of stopped entities since ReelStoped last fired for that reel; it is
        /// indexed by the entity's ReelIndex.
        /// </summary>
        private readonly int[] _stopedLineCounts;

        public event Action<int> ReelStoped;
        public event Action<Entity> EntityStoped;
        public IEntityCache EntityCache { get; }
        #endregion

        #region Constructors

        public AfterBrakingSystem(Engine engine, InternalReelsConfig config, IIconEnumerator enumerator, IEntityCache entityCache, EntityComponentCollection components) : base(engine)
        {
            _config = config;
            _enumerator = enumerator;
            EntityCache = entityCache;
            _components = components;
            _stopedLineCounts = new int[config.ReelCount];

            var symbolsFilter = engine.GetFilterByIndex(
                _components.AfterBraking,
                _components.FinalPosition,
                _components.ReelIndex,
                _components.Position);

            _symbols = engine.GetEntities(symbolsFilter);
        }
        #endregion

        #region Functions

        public override void Update(GameTime time)
        {
            foreach (var symbol in _symbols.Array)
            {
                // Removing Velocity and the braking interpolation ends motion, and the entity
                // drops out of the AcceleratingSystem filters that require Velocity.
                symbol.Remove(_components.BrakingInterpolate);
                symbol.Remove(_components.Velocity);
                symbol.Remove(_components.RelocatedFlag);
                symbol.Set(_components.Position, symbol.Get(_components.FinalPosition));

                var reel = symbol.Get(_components.ReelIndex);
                var position = symbol.Get(_components.PositionInReel);
                var index = symbol.Get(_components.FinalEnumerationIndex);
                // The drawable index is looked up from the final enumeration index rather than
                // kept from before the stop.
                var entityIndex = _enumerator.GetNext(reel, index);

                symbol.Set(_components.EnumerationIndex, index);
                symbol.Set(_components.DrawableIndex, entityIndex);
                // Any entity already in this cache slot is replaced, and the Cached component
                // records the same reel and row on the entity itself.
                EntityCache[reel, position] = symbol;
                symbol.Add(_components.Cached, new EntityCachePosition(reel, position));

                symbol.Remove(_components.FinalPosition);
                symbol.Remove(_components.PositionInReel);
                symbol.Remove(_components.AfterBraking);
                symbol.Remove(_components.CalculationReady);
                symbol.Remove(_components.FinalEnumerationIndex);
                EntityStoped?.Invoke(symbol);
                // Example: with LineCount 4, the fourth entity of a reel to stop fires ReelStoped
                // for that reel and resets its count to 0.
                if (++_stopedLineCounts[reel] >= _config.LineCount)
                {
                    _stopedLineCounts[reel] = 0;
                    ReelStoped?.Invoke(reel);
                }
            }
        }

        #endregion
    }
}
