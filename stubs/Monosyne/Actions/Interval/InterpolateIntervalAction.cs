// Stand-in for the engine's Monosyne.Actions.Interval.InterpolateIntervalAction: moves Value from StartValue to
// EndValue over its duration, through an optional time function, and reports every value.
using System;

namespace Monosyne.Actions.Interval
{
    public class InterpolateIntervalAction<T> : AbstractIntervalAction
    {
        public event Action<T> ValueChange;

        public T StartValue { get; set; }

        public T EndValue { get; set; }

        public T Value { get; set; }

        /// <summary>Gives the value between start and end at an amount from 0 to 1.</summary>
        public Func<T, T, float, T> InterpolateFunction { get; set; }

        /// <summary>Maps the share of time passed (0 to 1) to the amount handed to InterpolateFunction.</summary>
        public Func<float, float> TimeFunction { get; set; }

        public InterpolateIntervalAction<T> WithParameters(float durationInMilliseconds, T startValue, T endValue,
            Func<T, T, float, T> interpolateFunction, Func<float, float> timeFunction = null)
        {
            DurationInMilliseconds = durationInMilliseconds;
            StartValue = startValue;
            EndValue = endValue;
            InterpolateFunction = interpolateFunction;
            TimeFunction = timeFunction ?? TimeFunction;
            return this;
        }

        /// <summary>The same with a handler that is given every value.</summary>
        public InterpolateIntervalAction<T> WithParameters(float durationInMilliseconds, T startValue, T endValue,
            Func<T, T, float, T> interpolateFunction, Action<T> onValueChange)
        {
            return WithParameters(durationInMilliseconds, startValue, endValue, interpolateFunction).WithAction(onValueChange);
        }

        public InterpolateIntervalAction<T> WithValues(T startValue, T endValue)
        {
            StartValue = startValue;
            EndValue = endValue;
            return this;
        }

        public InterpolateIntervalAction<T> WithTimeFunction(Func<float, float> timeFunction)
        {
            TimeFunction = timeFunction;
            return this;
        }

        public InterpolateIntervalAction<T> WithInterpolateFunction(Func<T, T, float, T> interpolateFunction)
        {
            InterpolateFunction = interpolateFunction;
            return this;
        }

        public InterpolateIntervalAction<T> WithAction(Action<T> onValueChange)
        {
            ValueChange += onValueChange;
            return this;
        }

        public override void Begin()
        {
            base.Begin();
            SetValue(StartValue);
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            var share = DurationInMilliseconds > 0 ? System.Math.Min(elapsedTime / DurationInMilliseconds, 1f) : 1f;
            var amount = TimeFunction != null ? TimeFunction(share) : share;
            SetValue(InterpolateFunction != null ? InterpolateFunction(StartValue, EndValue, amount) : share >= 1f ? EndValue : StartValue);
            return share >= 1f;
        }

        private void SetValue(T value)
        {
            Value = value;
            ValueChange?.Invoke(value);
        }
    }
}
