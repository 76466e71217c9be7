using System;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using Index = Monosyne.Entities.Index;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// Free fall: carries a symbol to the row FreeFallReelsEngine sends it to, eased by the reel's stop
    /// easing. The symbol shows the row's win symbol from the start of its fall; on landing it takes the
    /// row in the entity cache and Landed is raised.
    /// </summary>
    public class EntityFallSystem : AbstractSystem
    {
        private const string FallInterpolateName = "FallInterpolate";

        private readonly InternalReelsConfig _config;
        private readonly IIconEnumerator _enumerator;
        private readonly IEntityCache _entityCache;
        private readonly EntityComponentCollection _components;
        private readonly Index _fallInterpolate;
        private readonly IArrayHolder<Entity> _falling;
        /// <summary>
        /// Each fall maps its row to a fresh enumeration index, so the enumerator finds that row's win symbol
        /// and no earlier mapping of another row.
        /// </summary>
        private uint _nextEnumerationIndex = 1;

        public event Action<Entity> Landed;

        public EntityFallSystem(Engine engine, InternalReelsConfig config, IIconEnumerator enumerator,
            IEntityCache entityCache, EntityComponentCollection components) : base(engine)
        {
            _config = config;
            _enumerator = enumerator;
            _entityCache = entityCache;
            _components = components;
            _fallInterpolate = engine.GetComponentIndex(FallInterpolateName);
            _falling = engine.GetEntities(engine.GetFilterByIndex(_fallInterpolate, _components.Position.ComponentIndex));
        }

        /// <summary>
        /// Starts the fall from startY to the row; speed is in units a frame. Free motion (a spin the symbol
        /// is still in) ends here.
        /// </summary>
        public void Fall(Entity entity, int line, float startY, float speed)
        {
            var reel = entity.Get(_components.ReelIndex);
            var x = entity.Get(_components.Position).X;
            var from = new Vector2D(x, startY);
            var to = new Vector2D(x, line * _config.SymbolSize.Y);

            entity.Remove(_components.Velocity);
            entity.Remove(_components.AccelerationInterpolate);

            var enumerationIndex = _nextEnumerationIndex++;
            _enumerator.SetMappedWinIndex(reel, line, enumerationIndex);
            entity.Set(_components.EnumerationIndex, enumerationIndex);
            entity.Set(_components.DrawableIndex, _enumerator.GetNext(reel, enumerationIndex));
            entity.Set(_components.Position, from);
            entity.Add(_components.PositionInReel, line);
            entity.AddComponent(FallInterpolateName, new VelocityInterpolation()
                .WithParameters(Math.Abs(to.Y - from.Y) / Math.Abs(speed), from, to, Vector2D.LinearInterpolation)
                .WithTimeFunction(_config.GetStopEasing(reel)));
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _falling.Array)
            {
                var interpolation = entity.Get<VelocityInterpolation>(_fallInterpolate);
                if (!interpolation.IsDone)
                {
                    interpolation.Step(1);
                    entity.Set(_components.Position, interpolation.Value);
                    continue;
                }

                var line = entity.Get(_components.PositionInReel);
                entity.Remove(_fallInterpolate);
                entity.Remove(_components.PositionInReel);
                entity.Set(_components.LineIndex, line);
                _entityCache[entity.Get(_components.ReelIndex), line] = entity;
                Landed?.Invoke(entity);
            }
        }
    }
}
