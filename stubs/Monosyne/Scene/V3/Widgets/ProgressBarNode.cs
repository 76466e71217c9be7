// Stand-in for the engine's Monosyne.Scene.V3.Widgets.ProgressBarNode: a progress bar showing its numeric's value,
// reporting each change of it; nothing is drawn.
using System;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne.Utils;

namespace Monosyne.Scene.V3.Widgets
{
    public class ProgressBarNode : WidgetNode
    {
        public ProgressBarNode(Game game) : base(game)
        {
            Numeric.ValueChanged = value => ValueChange?.Invoke(value);
            // A blank bar's fill action, its default (id ""), takes no time: no scene gives its animation.
            Actions[ActionId] = new ParallelInterval();
        }

        /// <summary>Raised with the bar's new value whenever it changes.</summary>
        public event Action<float> ValueChange;

        public Numeric Numeric { get; } = new Numeric();

        /// <summary>The id, among the node's actions, of the action that fills the bar.</summary>
        public string ActionId { get; set; } = string.Empty;

        private const int SmoothUpdateDurationInMilliseconds = 500;

        /// <summary>The bar's range set to min..max, then its value moved from one value to another over 500 ms.</summary>
        public AbstractIntervalAction SmoothUpdate(float min, float max, float from, float to)
        {
            Numeric.SetValues(min, Numeric.Value, max);
            return GetAnimateProgressBarValueAction(from, to, SmoothUpdateDurationInMilliseconds);
        }

        /// <summary>An action that moves the bar's value from one value to another, evenly over the duration (ms).</summary>
        public AbstractIntervalAction GetAnimateProgressBarValueAction(float from, float to, int durationInMilliseconds)
        {
            return new InterpolateIntervalAction<float>()
                .WithParameters(durationInMilliseconds, from, to, MathHelper.LinearFloatInterpolationDelegate)
                .WithAction(value => Numeric.Value = value);
        }
    }
}
