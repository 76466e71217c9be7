// Stand-in for the engine's Monosyne.Actions.Interval.AbstractIntervalAction: an action that lasts
// DurationInMilliseconds (a negative duration never ends by itself, only by End).
using Monosyne.Actions;

namespace Monosyne.Actions.Interval
{
    public abstract class AbstractIntervalAction : AbstractAction
    {
        private float _lastUpdateTime;

        public float DurationInMilliseconds { get; set; }

        /// <summary>Milliseconds since Begin, scaled by TimeScale.</summary>
        public float ElapsedTime { get; private set; }

        public float TimeScale { get; set; } = 1f;

        public override void Begin()
        {
            ElapsedTime = 0f;
            _lastUpdateTime = 0f;
            base.Begin();
        }

        protected sealed override bool Advance(float elapsedTime)
        {
            ElapsedTime += elapsedTime * TimeScale;
            var done = Update(ElapsedTime, _lastUpdateTime);
            _lastUpdateTime = ElapsedTime;
            return done;
        }

        /// <summary>Called each frame with the time since Begin and the time of the previous call; true when finished.</summary>
        protected virtual bool Update(float elapsedTime, float lastUpdateTime)
        {
            return DurationInMilliseconds >= 0 && elapsedTime >= DurationInMilliseconds;
        }
    }
}
