// Stand-in for the engine's Monosyne.Actions.Interval.IncrementingDigitAction: counts the number shown on a text
// node from one value to another over the duration, with thousands separators.
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace Monosyne.Actions.Interval
{
    public class IncrementingDigitAction : InterpolateIntervalAction<long>
    {
        public IncrementingDigitAction(AbstractTextRendererNode text, long from, long to, float durationInMilliseconds)
        {
            WithParameters(durationInMilliseconds, from, to, (a, b, amount) => a + (long) System.Math.Round((b - a) * (double) amount))
                .WithAction(value => text.TextRenderer.Text = value.ToCommaSeparatedString());
        }
    }
}
