using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.EntityTools;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// Free fall: a started symbol that is done accelerating and has fallen below the reel stops there and
    /// waits at EndY, above the reel, until FreeFallReelsEngine drops it back in.
    /// </summary>
    public class AfterAccelerationSystem : AbstractSystem
    {
        private readonly InternalReelsConfig _config;
        private readonly EntityComponentCollection _components;
        private readonly IArrayHolder<Entity> _movables;

        public float EndY { get; }

        public AfterAccelerationSystem(Engine engine, InternalReelsConfig config, float endY) : base(engine)
        {
            _config = config;
            EndY = endY;
            _components = new EntityComponentCollection(engine);
            _movables = engine.GetEntities(engine.GetFilterByIndex(_components.Velocity, _components.Position));
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _movables.Array)
            {
                var position = entity.Get(_components.Position);
                if (position.Y <= _config.SlotSize.Y + _config.Offset.Y
                    || entity.Has(_components.AccelerationInterpolate.ComponentIndex))
                {
                    continue;
                }

                entity.Remove(_components.Velocity);
                entity.Set(_components.Position, new Vector2D(position.X, EndY));
            }
        }
    }
}
