/*
 * Wraps moving entities around the slot area, so that symbols leaving one edge reappear at the
 * opposite edge. The direction of each wrap is recorded in RelocatedFlag, which
 * SymbolPlacementSystem reads to pick the new symbol. Only the edge an entity is heading toward is
 * checked, chosen by the sign of its velocity on each axis.
 */
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene;
using System;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.EntityTools;

namespace ReelsEngine.Systems
{
    public class PortalSystem : AbstractSystem
    {
        private Filter _movableFilter;
        private IArrayHolder<Entity> _movable;

        private readonly InternalReelsConfig _config;
        private readonly EntityComponentCollection _components;

        public PortalSystem(Engine entitiesEngine, InternalReelsConfig config, EntityComponentCollection components) : base(entitiesEngine)
        {
            _config = config;
            _components = components;

            // Entity filter. Only entities with Position and Velocity components are adopted
            _movableFilter = entitiesEngine.GetFilterByIndex(_components.Position, _components.Velocity);
            _movable = entitiesEngine.GetEntities(_movableFilter);
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _movable.Array)
            {
                var velocity = entity.Get(_components.Velocity);
                var position = entity.Get(_components.Position);

                // The flag is 1 after a forward wrap, -1 after a backward wrap and 0 when nothing
                // wrapped; a vertical wrap overwrites a horizontal one in the same update.
                int flag = 0;

                if (velocity.X > 0 && position.X > _config.SlotSize.X)
                {
                    position.X -= _config.SlotSize.X + _config.SymbolSize.X;
                    flag = 1;
                }
                else if (velocity.X < 0 && position.X < -_config.SymbolSize.X)
                {
                    position.X += _config.SlotSize.X + _config.SymbolSize.X;
                    flag = -1;
                }

                if (velocity.Y > 0 && position.Y > _config.SlotSize.Y + _config.Offset.Y)
                {
                    // The jump is the slot height plus one symbol height. For example, with a slot
                    // height of 300, a symbol height of 100 and zero offset, a Y of 310 moving
                    // down becomes 310 - 400 = -90, just above the top edge.
                    position.Y -= _config.SlotSize.Y + _config.SymbolSize.Y;
                    flag = 1;
                }
                else if (velocity.Y < 0 && position.Y < -_config.SymbolSize.Y + _config.Offset.Y)
                {
                    position.Y += _config.SlotSize.Y + _config.SymbolSize.Y;
                    flag = -1;
                }
                // The flag is written on every update, even when it is zero, so a wrap shows in
                // the flag only for the update in which it happened.
                entity.Set(_components.RelocatedFlag, flag);

                entity.Set(_components.Position, position);
            }
        }
    }
}
