// Stand-in for the engine's Monosyne.Actions.Interval.DiscreteIntervalAction: waits its duration, then reports its
// one value.
using System;

namespace Monosyne.Actions.Interval
{
    public class DiscreteIntervalAction<T> : AbstractIntervalAction
    {
        public event Action<T> ValueChange;

        public T Value { get; set; }

        public DiscreteIntervalAction<T> WithParameters(float durationInMilliseconds, T value)
        {
            DurationInMilliseconds = durationInMilliseconds;
            Value = value;
            return this;
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            if (!base.Update(elapsedTime, lastUpdateTime))
            {
                return false;
            }

            ValueChange?.Invoke(Value);
            return true;
        }
    }
}
