/*
 * Turns each reel entity that carries braking-calculation info into a ready braking plan: an eased
 * deceleration, the symbol row to stop on, a final position and a final enumeration index. The
 * constructor integrates each reel's stop easing once, as a velocity going from 1 to 0 over unit
 * time. Update uses that integral to stretch the linear travel time into an eased braking time.
 * BrakingOffset moves both the row boundary used for the travel distance and the enumeration
 * index. Braking times are cached per reel in _integratedTime, so entities of the same reel in one
 * pass share a time; the cache is cleared after any pass that processed entities.
 */
using System;
using Monosyne;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot77
{
    internal class BrakingOffsetCalculationSystem : AbstractSystem
    {
        /// <summary>
        /// Extra symbol rows added before the reel may stop. BrakingOffsetReelEngine sets it to
        /// stackedIconsLength - 1.
        /// </summary>
        public uint BrakingOffset
        {
            get;
            set;
        }

        private readonly Index _reelIndex;
        private readonly Index _brakingInfoIndex;
        private readonly Index _enumerationIndex;

        private readonly InternalReelsConfig _config;
        private readonly IIconEnumerator _iconEnumerator;
        private readonly IntegrationHelper _integrationHelper;

        private readonly Monosyne.Utils.IArrayHolder<Monosyne.Entities.Entity> _stoppable;

        /// <summary>
        /// Per reel, the distance covered by the unit easing curve. With linear easing this is
        /// about 0.5, which makes braking last twice the constant-speed time.
        /// </summary>
        private readonly float[] _integratedDest;
        private const float INTEGRATION_PRECISION = 0.0001f;
        /// <summary>
        /// Per-reel braking duration. A value of 0 or less means it has not been computed yet in
        /// this pass.
        /// </summary>
        private float[] _integratedTime;

        public BrakingOffsetCalculationSystem(Engine engine, InternalReelsConfig config, IIconEnumerator iconEnumerator)
            : base(engine)
        {
            _config = config;
            _iconEnumerator = iconEnumerator;

            _integrationHelper = new IntegrationHelper();
            // Both arrays are indexed by the entity's reel index, so that index must lie in
            // 0..ReelCount-1.
            _integratedTime = new float[config.ReelCount];
            _integratedDest = new float[config.ReelCount];

            for (var i = 0; i < config.ReelCount; i++)
            {
                var positionInterpolation = new VelocityInterpolation().WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation)
                    .WithTimeFunction(config.GetStopEasing(i));
                _integratedDest[i] = _integrationHelper.Integrate(positionInterpolation, INTEGRATION_PRECISION);
            }

            _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            _brakingInfoIndex = engine.GetComponentIndex(ComponentNames.BrakingCalculationInfo);
            _enumerationIndex = engine.GetComponentIndex(ComponentNames.EnumerationIndex);

            // Update removes BrakingCalculationInfo, which is one of the two components this
            // filter selects on.
            var stopableFilter = engine.GetFilterByIndex(_brakingInfoIndex, _reelIndex);
            _stoppable = engine.GetEntities(stopableFilter);
        }

        public override void Update(GameTime time)
        {
            var entities = _stoppable.Array;

            foreach (var entity in entities)
            {
                var reelIndex = entity.Get<int>(_reelIndex);
                var enumerationIndex = entity.Get<uint>(_enumerationIndex);
                var info = entity.Get<BrakingCalculationInfo>(_brakingInfoIndex);

                // Only the first entity of a reel in a pass computes the time; later ones reuse
                // it.
                if (_integratedTime[reelIndex] <= 0.0f)
                {
                    // Distance past the row boundary, shifted by BrakingOffset, plus
                    // info.Offset.Y. Example with SymbolSize.Y 100, Position.Y 250 and Offset 0:
                    // an offset of 0 gives floor(2.5)=2 and 50; an offset of 2 gives floor(4.5)=4
                    // and -150.
                    var offset = (info.Position.Y - (float)Math.Floor(info.Position.Y / _config.SymbolSize.Y + BrakingOffset) * _config.SymbolSize.Y) + info.Offset.Y;
                    // Time to cover a slot height plus one symbol, adjusted by offset, at the
                    // current speed. With SlotSize.Y 300, offset 50 and velocity +1, this is 350.
                    // A zero velocity gives an infinite or NaN float here instead of an exception.
                    var linearTime = new Vector2D(0, _config.SlotSize.Y + _config.SymbolSize.Y - Math.Sign(info.Velocity.Y) * offset).Y / Math.Abs(info.Velocity.Y);

                    // First estimate, which uses the integral computed at the fixed precision.
                    _integratedTime[reelIndex] = linearTime / _integratedDest[reelIndex];

                    var positionInterpolation = new VelocityInterpolation().WithParameters(1, Vector2D.One, Vector2D.Zero,
                            Vector2D.LinearInterpolation)
                        .WithTimeFunction(_config.GetStopEasing(reelIndex));

                    // Refines the estimate by integrating again with precision 1/estimate. With
                    // linear easing, 350 gives an estimate of 700, dist stays about 0.5, and the
                    // time is about 700.
                    var dist = _integrationHelper.Integrate(positionInterpolation, 1.0f / _integratedTime[reelIndex]);
                    _integratedTime[reelIndex] = linearTime / dist;
                }

                var interpolate = new VelocityInterpolation()
                    .WithParameters(_integratedTime[reelIndex], new Vector2D(0, info.Velocity.Y), Vector2D.Zero,
                        Vector2D.LinearInterpolation)
                    .WithTimeFunction(_config.GetStopEasing(reelIndex));

                // Row currently under the reel, rounded down. It is negative above zero.
                var position = (int)Math.Floor(info.Position.Y / _config.SymbolSize.Y);

                // Only non-negative rows are mapped. Negative rows still get final components.
                if (position >= 0)
                {
                    // With the default unchecked arithmetic, a negative sign makes the uint cast
                    // wrap, so LineCount is subtracted. For example, 10 + 2 + (uint)(-3) gives 9.
                    // A sign of 0 adds nothing.
                    _iconEnumerator.SetMappedWinIndex(reelIndex, position, enumerationIndex + BrakingOffset + (uint)(_config.LineCount * Math.Sign(info.Velocity.Y)));
                }

                var finalPosition = new Vector2D(info.Position.X, position * _config.SymbolSize.Y - info.Offset.Y);
                var finalEnumerationIndex = (enumerationIndex + BrakingOffset) + (uint)(_config.LineCount * Math.Sign(info.Velocity.Y));

                // CalculationReadyFlag marks that the result components below are present.
                entity.AddComponent<bool>(ComponentNames.CalculationReadyFlag, true);
                entity.AddComponent<int>(ComponentNames.PositionInReel, position);
                entity.AddComponent<VelocityInterpolation>(ComponentNames.BrakingInterpolate, interpolate);
                entity.AddComponent<Vector2D>(ComponentNames.FinalPosition, finalPosition);
                entity.AddComponent<uint>(ComponentNames.FinalEnumerationIndex, finalEnumerationIndex);
                entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);
            }

            // Clears the cache so the next braking recomputes its times.
            if (entities.Length != 0)
                _integratedTime = new float[_config.ReelCount];
        }
    }
}
