/*
 * Wraps the braking position of spinning symbols around the slot window. When the position in an
 * entity's BrakingCalculationInfo has passed the far edge in its direction of travel, it is
 * shifted back by one slot size plus one symbol size, so the symbol re-enters from the opposite
 * side. Only the stored position changes; the velocity is read but never altered.
 */
using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;


namespace ReelsEngine.Systems
{
    public class AfterBreakingPortalSystem : AbstractSystem
    {

        private readonly InternalReelsConfig _config;
        private readonly EntityComponentCollection _components;
        private readonly IArrayHolder<Entity> _movable;

        public AfterBreakingPortalSystem(Engine engine, InternalReelsConfig config, EntityComponentCollection components) : base(engine)
        {
            _config = config;
            _components = components;
            var filter = engine.GetFilterByIndex(_components.BrakingCalculationInfo);
            _movable = engine.GetEntities(filter);

        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _movable.Array)
            {
                var info = entity.Get(_components.BrakingCalculationInfo);
                var v = info.Velocity;
                var pos = info.Position;

                // An axis with zero velocity is never wrapped, because both tests need a nonzero
                // sign; the horizontal bounds run from -SymbolSize.X to SlotSize.X.
                if (((v.X > 0) && (pos.X >= _config.SlotSize.X)))
                {
                    pos.X -= _config.SlotSize.X + _config.SymbolSize.X;

                }
                else if (((v.X < 0) && (pos.X < -_config.SymbolSize.X)))
                {
                    pos.X += _config.SlotSize.X + _config.SymbolSize.X;
                }

                // The vertical bounds are shifted by Offset.Y. Example: with SlotSize.Y 300,
                // SymbolSize.Y 100, Offset.Y 0 and downward motion at Y 310, the new Y is 310 -
                // 400 = -90.
                if (((v.Y > 0) && (pos.Y >= _config.SlotSize.Y + _config.Offset.Y)))
                {
                    pos.Y -= _config.SlotSize.Y + _config.SymbolSize.Y;
                }
                else if (((v.Y < 0) && (pos.Y < -_config.SymbolSize.Y + _config.Offset.Y)))
                {
                    pos.Y += _config.SlotSize.Y + _config.SymbolSize.Y;
                }

                info.Position = pos;
            }
        }
    }
}
