/*
 * Plans how reel symbols come to rest once braking begins. For each entity carrying
 * BrakingCalculationInfo, it derives a braking duration from the entity's speed and from a
 * distance built from slot size, symbol size and the entity's offset within its symbol cell. It
 * then attaches a velocity interpolation toward zero, the row the entity lands in, its final
 * position and its final enumeration index, and removes the info component so each entity is
 * planned once. The duration is computed from the first entity of each reel met in a call and
 * reused for that reel's other entities; AfterBrakingSystem later consumes the attached
 * components.
 */
using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;
using System;

namespace ReelsEngine.Systems
{
    public class BrakingCalculationSystem : AbstractSystem
    {
        private Filter brakingInfoFilter;
        private IArrayHolder<Entity> stoppable;
        private InternalReelsConfig config;
        private IIconEnumerator iconEnumerator;
        private readonly EntityComponentCollection _components;
        private IntegrationHelper integrationHelper;
        /// <summary>
        /// Per-reel value returned by IntegrationHelper for a unit interpolation that falls from
        /// One to Zero over time 1 with that reel's stop easing; it is fixed after construction.
        /// </summary>
        float[] integratedDest;
        /// <summary>
        /// Per-reel braking duration; a value of 0 means it has not yet been computed in the
        /// current Update.
        /// </summary>
        float[] integratedTime;
		const float INTEGRATION_PRECISION = 0.0001f;

        public BrakingCalculationSystem(Engine engine,InternalReelsConfig config, IIconEnumerator iconEnumerator, EntityComponentCollection components) : base(engine)
        {
            this.config = config;
            this.iconEnumerator = iconEnumerator;
            _components = components;
            integrationHelper = new IntegrationHelper();
            integratedTime = new float[config.ReelCount];
            integratedDest = new float[config.ReelCount];
            for(int i=0;i<config.ReelCount;++i)
            {
                var onevect = new VelocityInterpolation().WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation).WithTimeFunction(config.GetStopEasing(i));
                integratedDest[i] = integrationHelper.Integrate(onevect,INTEGRATION_PRECISION);
            }
            brakingInfoFilter = engine.GetFilterByIndex(_components.BrakingCalculationInfo, _components.ReelIndex);
            stoppable = engine.GetEntities(brakingInfoFilter);
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in stoppable.Array)
            {
                var reel = entity.Get(_components.ReelIndex);
                var info = entity.Get(_components.BrakingCalculationInfo);
                if(integratedTime[reel]==0)
                {
                    // offsetY is the entity's position within its symbol cell plus info.Offset.Y;
                    // for example, Y 250 with SymbolSize.Y 100 gives 250 - 200 = 50 before the
                    // offset is added.
                    var offsetY = info.Position.Y - (float)Math.Floor(info.Position.Y / config.SymbolSize.Y) * config.SymbolSize.Y + info.Offset.Y;
                    // Example: with SlotSize.Y 300, SymbolSize.Y 100 and offsetY 50, downward
                    // motion gives 400 - 50 = 350, while upward motion adds the offset instead,
                    // giving 450.
                    var distance = new Vector2D(0, config.SlotSize.Y + config.SymbolSize.Y - Math.Sign(info.Velocity.Y) * offsetY);
                    // timeToStop is how long the distance takes at constant speed. Dividing it by
                    // integratedDest gives a first estimate of the duration. The reciprocal of
                    // that estimate is passed as the second argument of a second integration, and
                    // the duration is then recomputed from that result.
                    var timeToStop = distance.Y / Math.Abs(info.Velocity.Y);
                    integratedTime[reel] = timeToStop / integratedDest[reel];
                    var oneMinusvect = new VelocityInterpolation().WithParameters(1, Vector2D.One, Vector2D.Zero, Vector2D.LinearInterpolation).WithTimeFunction(config.GetStopEasing(reel));
                    var integratedOneminusy = integrationHelper.Integrate(oneMinusvect, 1/integratedTime[reel]);
                    integratedTime[reel] = timeToStop / integratedOneminusy;
                }
                var interpolation = new VelocityInterpolation().WithParameters(integratedTime[reel],new Vector2D(0, info.Velocity.Y) , Vector2D.Zero, Vector2D.LinearInterpolation).WithTimeFunction(config.GetStopEasing(reel));
                // lineIndex is the row under the entity; for example, floor(250 / 100) = 2.
                int lineIndex = (int)Math.Floor(info.Position.Y / config.SymbolSize.Y);
                var index = entity.Get(_components.EnumerationIndex);
                // Rows above the window, which are negative, skip SetMappedWinIndex but still
                // receive all the braking components below.
                if (lineIndex >= 0)
                    iconEnumerator.SetMappedWinIndex(reel, lineIndex, index+(uint)(config.LineCount * Math.Sign(info.Velocity.Y)+0));
                entity.Add(_components.PositionInReel, lineIndex);
                entity.Add(_components.CalculationReady, true);
                entity.Add(_components.BrakingInterpolate, interpolation);
                // FinalPosition is the top of that row less the offset, for example 2 * 100 -
                // Offset.Y.
                entity.Add(_components.FinalPosition, new Vector2D(info.Position.X, lineIndex * config.SymbolSize.Y - info.Offset.Y));
                // The signed product is cast to uint, which wraps for upward motion, so in the
                // default unchecked context the sum works out as index minus LineCount.
                entity.Add(_components.FinalEnumerationIndex, index + (uint)(config.LineCount * Math.Sign(info.Velocity.Y)));
                entity.Remove(_components.BrakingCalculationInfo);
            }

            // A fresh array is allocated after any entities were handled, so the next batch of
            // stopping entities gets a newly computed duration.
            if (stoppable.Array.Length > 0)
                integratedTime = new float[config.ReelCount];
        }
    }

}
