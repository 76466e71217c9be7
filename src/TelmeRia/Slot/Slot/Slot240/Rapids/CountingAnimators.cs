/*
 * Animates a displayed number counting toward a target. SetParams or SetBetParams first builds a
 * linear interpolation from a computed start value to the target. StartCounting then hands that
 * action to a frame-driven activator. Each interpolated value is stored as the previous value and
 * passed to the caller's setter, so the next SetParams can continue from the number last shown.
 * EmptyCountingAnimator accepts the same calls and does nothing.
 */
using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Utils;
namespace TelmeRia.Slot.Slot.Slot240.Rapids
{
    public class CountingAnimator : ICountingAnimator
    {
        private readonly ActionActivator _actionActivator;
        private InterpolateIntervalAction<double> _act;
        /// <summary>
        /// Last value reported by the running interpolation; it is 0 until the first value change.
        /// </summary>
        private double _previousValue;
        /// <summary>
        /// A rise at or below this amount is shown at once instead of counted.
        /// </summary>
        public double MinValueToCount { get; set; } = 100;

        /// <summary>
        /// Caps how far below the target a count starts.
        /// </summary>
        public double CountingDelta { get; set; } = 1000;

        /// <summary>
        /// Duration handed to the interpolation action.
        /// </summary>
        public int CoutingTime { get; set; } = 20000;
        public CountingAnimator(IFramePulse framePulse)
        {
            _actionActivator = new ActionActivator(framePulse);
        }

        public void StopCounting()
        {
            _actionActivator.Stop();
        }

        public void StartCounting()
        {
            _actionActivator.Action = _act;
            _actionActivator.Start();
        }

        public void SetBetParams(double finalValue, Action<double> valueSetter)
        {
            var bstartValue = CalculateBetStartValue(finalValue);
            SetParams(bstartValue, finalValue, valueSetter);
        }
        public void SetParams(double finalValue, Action<double> valueSetter)
        {
            var startValue = CalculateStartValue(finalValue);
            SetParams(startValue, finalValue, valueSetter);
        }

        protected double CalculateBetStartValue(double endValue)
        {
            // Targets above CountingDelta start CountingDelta below; others start halfway. For
            // example, 5000 starts at 4000, and 600 starts at 300.
            var delta = endValue > CountingDelta ? CountingDelta : endValue / 2;
            return endValue - delta;
        }
        protected double CalculateStartValue(double endValue)
        {
            // With 4000 shown before: a target of 4050 (rise 50) jumps straight to 4050, 6000
            // (rise 2000) starts at 5000, and 4500 counts from 4000. A lower target gives a
            // negative rise, so it is shown at once.
            var delta = endValue - _previousValue;

            if (delta <= MinValueToCount)
            {
                return endValue;
            }
            if (delta >= CountingDelta)
            {
                return endValue - CountingDelta;
            }

            return _previousValue;
        }

        /// <summary>
        /// Each call replaces _act with a new action, and the setter is attached only to that
        /// action; StartCounting must follow for it to run.
        /// </summary>
        private void SetParams(double startValue, double finalValue, Action<double> valueSetter) {
            _act = new InterpolateIntervalAction<double>()
                .WithParameters(CoutingTime,
                    startValue,
                    finalValue,
                    MathHelper.LinearInterpolation);
            _act.ValueChange += v =>
            {
                _previousValue = v;
                valueSetter(v);
            };
        }

       
    }

    public class EmptyCountingAnimator : ICountingAnimator
    {
        public double CountingDelta { get; set; }
        public double MinValueToCount { get; set; }
        public int CoutingTime { get; set; }
        public void SetParams(double finalValue, Action<double> valueSetter)
        {
           
        }

        public void SetBetParams(double finalValue, Action<double> valueSetter)
        {

        }
        public void StartCounting()
        {
          
        }

        public void StopCounting()
        {
        }
    }
}
