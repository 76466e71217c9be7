/*
 * Ramps reel symbol entities up to a target velocity and reports when each entity, and each whole
 * reel, has finished accelerating. StartReel and the public StartEntity start entities from zero
 * speed, and AccelerateReel retargets entities that already have a Velocity. Both paths only
 * attach an AccelerationInterpolate component. Update then drives every entity holding that
 * component, copying the interpolated value into Velocity on each call until the interpolation is
 * done. Completions are counted per reel in _acceleratedLineCount, so when ReelAccelerated fires
 * depends on how many entities of that reel finish between resets.
 */
using System;

using ReelsEngine.Components;
using ReelsEngine.EntityTools;
using Monosyne;
using Monosyne.Entities;
using Monosyne.Utils;

namespace ReelsEngine.Systems
{
	public class AcceleratingSystem : AbstractSystem
	{
        
        private readonly Filter _acceleratableFilter;
        /// <summary>
        /// Matches every entity with a ReelIndex, moving or not, so the start methods can reach
        /// entities that have no Velocity yet.
        /// </summary>
        private readonly Filter _stopedFilter;
        private readonly Filter _movedFilter;
		private readonly IArrayHolder<Entity> _acceleratables;
		private readonly IArrayHolder<Entity> _stopables;
		private readonly IArrayHolder<Entity> _movables;
        private readonly InternalReelsConfig _config;
        /// <summary>
        /// Per-reel count of entities that finished accelerating since ReelAccelerated last fired
        /// for that reel; it is indexed by reel, so a reel value outside 0..ReelCount-1 throws.
        /// </summary>
        private readonly int[] _acceleratedLineCount;
        private readonly EntityComponentCollection _entityComponents;

        public event Action<int> ReelAccelerated;
        public event Action<Entity> EntityAccelerated;

        public AcceleratingSystem(Engine engine, InternalReelsConfig config, EntityComponentCollection components) : base(engine)
        {
            _config = config;
            _entityComponents = components;
            _acceleratedLineCount = new int[config.ReelCount];
            var ec = _entityComponents;

            _acceleratableFilter = engine.GetFilterByIndex(ec.Velocity, ec.AccelerationInterpolate, ec.ReelIndex);
            _acceleratables = engine.GetEntities(_acceleratableFilter);

            _stopedFilter = engine.GetFilterByIndex(ec.ReelIndex);
            _stopables = engine.GetEntities(_stopedFilter);

            _movedFilter = engine.GetFilterByIndex(ec.ReelIndex, ec.Velocity);
            _movables = engine.GetEntities(_movedFilter);


        }

        /// <summary>
        /// Removing BrakingInterpolate first drops any braking still attached. The added Velocity
        /// and AccelerationInterpolate, together with the existing ReelIndex, put the entity into
        /// the filter that Update walks.
        /// </summary>
        private void StartEntity(Entity entity, Vector2D velocity, float time, Func<float, float, float, float> easing)
        {
            entity.Remove(_entityComponents.BrakingInterpolate);
            var interpolation = CreateInterpolation(time, Vector2D.Zero, velocity, easing);
            entity.Add(_entityComponents.Velocity, Vector2D.Zero);
            entity.Add(_entityComponents.MaxVelocity, velocity);
            entity.Add(_entityComponents.RelocatedFlag, 0);
            entity.Add(_entityComponents.AccelerationInterpolate, interpolation);
        }

        private VelocityInterpolation CreateInterpolation(float time, Vector2D from, Vector2D to, Func<float, float, float, float> easing)
        {
            return new VelocityInterpolation()
                .WithParameters(time, from, to, Vector2D.LinearInterpolation)
                .WithTimeFunction(easing);
        }

        /// <summary>
        /// Starts every entity on the reel with the reel's start easing from the config. Update
        /// advances the interpolation by a fixed step of 1 per call, so time is spent over that
        /// many Update calls rather than over elapsed game time.
        /// </summary>
        public void StartReel(int reel, Vector2D velocity, float time)
        {
            var stopables = _stopables.Array;
            var reelIndexComponent = _entityComponents.ReelIndex;

            for (var i = 0; i < stopables.Length; i++)
            {
                if (stopables[i].Get(reelIndexComponent) == reel)
                {
                    StartEntity(stopables[i], velocity, time, _config.GetStartEasing(reel));
                }
            }

        }

        /// <summary>
        /// Works like StartReel but is limited to entities whose LineIndex also matches; if none
        /// match, nothing changes.
        /// </summary>
        public void StartEntity(int reel, int line, Vector2D velocity, float time)
        {
            var stopables = _stopables.Array;
            var _reelIndexComponent = _entityComponents.ReelIndex;

            for (var i = 0; i < stopables.Length; i++)
            {
                if (stopables[i].Get(_reelIndexComponent) == reel && stopables[i].Get(_entityComponents.LineIndex) == line)
                {
                    StartEntity(stopables[i], velocity, time, _config.GetStartEasing(reel));
                }
            }
        }

        /// <summary>
        /// Changes the speed of entities already moving without resetting them to zero. The
        /// interpolation begins at the entity's current Velocity and uses a linear time function
        /// instead of the configured start easing. MaxVelocity is left as it was.
        /// </summary>
        public void AccelerateReel(int reel, Vector2D velocity, float time)
        {
            var movables = _movables.Array;
            var reelIndexComponent = _entityComponents.ReelIndex;

            for (var i = 0; i < movables.Length; i++)
            {
                if (movables[i].Get(reelIndexComponent) == reel)
                {
                    var begin = movables[i].Get(_entityComponents.Velocity);
                    // The lambda returns dx * t + s, a straight-line progression; for example,
                    // with s = 0 and dx = 1 it returns t unchanged.
                    var interpolation = CreateInterpolation(time, begin, velocity, (t, s, dx) => (dx * t) + s);
                    movables[i].Add(_entityComponents.AccelerationInterpolate, interpolation);
                }
            }
        }

        public override void Update(GameTime time)
        {
			var animations = _acceleratables.Array;

            for (var i = 0; i < animations.Length; i++)
            {
                var interpolation = animations[i].Get(_entityComponents.AccelerationInterpolate);

                if (!interpolation.IsDone)
                {
                    // Value is read before Step, so the first call writes the interpolation's
                    // start value. Once IsDone is true, Velocity keeps the last value written
                    // here.
                    animations[i].Set(_entityComponents.Velocity, interpolation.Value);
                    interpolation.Step(1);
                }
                else
                {
                    // Removing the interpolation drops the entity out of _acceleratables, so each
                    // finished entity is counted once.
                    animations[i].Remove(_entityComponents.AccelerationInterpolate);
                    EntityAccelerated?.Invoke(animations[i]);
                    var reel = animations[i].Get(_entityComponents.ReelIndex);
                    // Example with LineCount 3: the third finished entity on reel 1 raises the
                    // count to 3, resets it to 0 and fires ReelAccelerated(1). The count is of
                    // finished entities, not of distinct lines.
                    if (++_acceleratedLineCount[reel] >= _config.LineCount)
                    {
                        _acceleratedLineCount[reel] = 0;
                        ReelAccelerated?.Invoke(reel);
                    }
                }
            }
        }
    }
}
