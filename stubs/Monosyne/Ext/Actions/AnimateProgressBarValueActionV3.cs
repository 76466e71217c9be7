// Stand-in for the engine's Monosyne.Ext.Actions.AnimateProgressBarValueActionV3: runs a progress bar's value from
// one figure to another over the duration.
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Ext.Actions
{
    public class AnimateProgressBarValueActionV3 : InterpolateIntervalAction<float>
    {
        public AnimateProgressBarValueActionV3(ProgressBarNode progressBar, float from, float to, int durationInMilliseconds)
        {
            WithParameters(durationInMilliseconds, from, to, (start, end, t) => start + (end - start) * t);
            ValueChange += value => progressBar.Numeric.Value = value;
        }
    }
}
