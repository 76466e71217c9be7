/*
 * Moves every entity that has Position and Velocity by its velocity once per update, without
 * scaling by elapsed time. It then stores, as LineIndex, the row that the new vertical position
 * falls in.
 */
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.EntityTools;
using System;

namespace ReelsEngine.Systems
{
    public class MovementSystem : AbstractSystem
    {
        protected readonly EntityComponentCollection Components;
        private Filter speedFilter;
        private readonly IArrayHolder<Entity> _movable;
        private readonly InternalReelsConfig _config;

        public MovementSystem(Engine engine, InternalReelsConfig config, EntityComponentCollection components) : base(engine)
        {
            Components = components;
            speedFilter = engine.GetFilterByIndex(Components.Position, Components.Velocity);
            _movable = engine.GetEntities(speedFilter);
            _config = config;
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _movable.Array)
            {
                var position = entity.Get(Components.Position);
                var velocity = entity.Get(Components.Velocity);

                position.X += velocity.X; position.Y += velocity.Y;
                entity.Set(Components.Position, position);

                var line = (int)(position.Y / _config.SymbolSize.Y);

                entity.Set(Components.LineIndex, line);
            }
        }
    }
}
