/*
 * Braking system for rhombus-shaped reel layouts, where reels can have different heights. When a
 * reel entity stops, it removes the acceleration interpolation and attaches
 * BrakingCalculationInfo. That info holds the current position, the maximum velocity, and an
 * offset computed from the reel's height, the symbol size and the line count.
 */
using System.Collections.Generic;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using ReelsEngine.Systems;

namespace TelmeRia.Shared.Slot.ReelEngineInfra.Systems
{
    internal class RhombusSlotBrakingSystem : BrakingSystem
    {
        protected readonly InternalReelsConfig _internalReelsConfig;
        protected readonly IReadOnlyList<int> _reelsHeight;
        private readonly IRhombusReelEngineOffsetCalculator _offsetCalculator;
        protected readonly IReelsConfig _reelsConfig;

        public RhombusSlotBrakingSystem(
            Engine engine,
            InternalReelsConfig internalReelsConfig,
            IReelsConfig reelsConfig,
            IReadOnlyList<int> reelsHeight,
            IRhombusReelEngineOffsetCalculator offsetCalculator,
            EntityComponentCollection components)
            : base(engine, components)
        {
            _reelsHeight = reelsHeight;
            _offsetCalculator = offsetCalculator;
            _internalReelsConfig = internalReelsConfig;
            _reelsConfig = reelsConfig;
        }

        protected override void StopEntity(Entity entity)
        {
            entity.Remove<VelocityInterpolation>(Components.AccelerationInterpolate);
            var position = entity.Get<Monosyne.Vector2D>(Components.Position);
            // The stored braking velocity is MaxVelocity, not whatever speed the entity currently
            // has.
            var maxVelocity = entity.Get<Monosyne.Vector2D>(Components.MaxVelocity);
            var reelIndex = entity.Get<int>(Components.ReelIndex);
            // The entity's ReelIndex picks its entry in reelsHeight, which needs one height per
            // reel.
            var changeOffset = CalculateOffset(reelIndex);
            entity.AddComponent(
                ComponentNames.BrakingCalculationInfo,
                new BrakingCalculationInfo()
                {
                    Position = position,
                    Velocity = maxVelocity,
                    Offset = changeOffset
                });
        }

        internal Monosyne.Vector2D CalculateOffset(int reel)
        {
            // The offset calculator gets the shared symbol size and line count plus this reel's
            // height, so reels of different heights get different offsets.
            return _offsetCalculator.CalculateOffset(_internalReelsConfig.SymbolSize, _reelsConfig.LineCount, _reelsHeight[reel]);
        }


    }
}
