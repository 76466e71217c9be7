/*
 * Starts braking for reel symbols and then, on each update, steps every braking interpolation into
 * the entity's Velocity. StopReel and the reel-and-line StopEntity select matching entities from
 * the set that holds Velocity, Position and ReelIndex, and hand each one to the protected
 * StopEntity, which records the braking start state. Update works on a separate set, the entities
 * with Velocity and BrakingInterpolate. It raises DirectionChange with the reel index when a step
 * reverses vertical motion, and it adds AfterBraking once the interpolation is done.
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
    public class BrakingSystem : AbstractSystem
    {
        protected readonly EntityComponentCollection Components;
        private readonly Filter _interpolationFilter;
        private readonly IArrayHolder<Entity> _interpolations;
        private readonly Filter _movedFilter;
        private readonly IArrayHolder<Entity> _movables;

        /// <summary>
        /// Starts with an empty handler so the event can be raised without a null check.
        /// </summary>
        public event Action<int> DirectionChange = z => {/* Nothing to do */};

        public BrakingSystem(Engine engine, EntityComponentCollection components) : base(engine)
        {
            Components = components;
            _interpolationFilter = engine.GetFilterByIndex(
                Components.Velocity, Components.BrakingInterpolate);
            _interpolations = engine.GetEntities(_interpolationFilter);
            _movedFilter = engine.GetFilterByIndex(
                Components.Velocity, Components.Position, Components.ReelIndex);
            _movables = engine.GetEntities(_movedFilter);
        }

        /// <summary>
        /// Virtual so subclasses can change how braking starts; this version removes any
        /// acceleration interpolation and stores the start state, but it does not add
        /// BrakingInterpolate itself.
        /// </summary>
        protected virtual void StopEntity(Entity entity)
        {
            entity.Remove(Components.AccelerationInterpolate);

            // Braking is recorded from the MaxVelocity component, not from the entity's current
            // Velocity.
            var velocity = entity.Get(Components.MaxVelocity);
            var position = entity.Get(Components.Position);
            
            entity.Add(Components.BrakingCalculationInfo, new BrakingCalculationInfo
            {
                Position = position,
                Velocity = velocity
            });
        }

        public void StopReel(int reel)
        {
            foreach (var entity in _movables.Array)
            {
                if (entity.Get(Components.ReelIndex) == reel)
                {
                    StopEntity(entity);
                }
            }
        }

        public void StopEntity(int reel, int line)
        {
            foreach (var entity in _movables.Array)
            {
                if (entity.Get(Components.ReelIndex) == reel && entity.Get(Components.LineIndex) == line)
                {
                    StopEntity(entity);
                }
            }
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _interpolations.Array)
            {
                var velocity = entity.Get(Components.BrakingInterpolate);

                    // While the interpolation is not done, each update advances it by one step and
                    // copies its value into Velocity; once it is done, the else branch adds
                    // AfterBraking to the entity instead.
                    if (!velocity.IsDone)
                    {
                        var prevValue = velocity.Value;
                        velocity.Step(1);
                        entity.Set(Components.Velocity, velocity.Value);
                        // A negative product means the vertical velocity changed sign, e.g. 3 then
                        // -1 gives -3; a step that lands exactly on zero gives a product of zero
                        // and raises no event.
                        if (prevValue.Y * velocity.Value.Y < 0)
                        {
                            DirectionChange(entity.Get(Components.ReelIndex));
                        }
                    }
                        
                    else
                        entity.Add(Components.AfterBraking, true);
            }
        }
    }
}
