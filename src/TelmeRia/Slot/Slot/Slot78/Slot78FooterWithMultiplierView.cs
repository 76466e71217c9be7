/*
 * A multiplier footer view that uses "x" as its multiplier sign. Its add-points action runs the
 * base action and then an interpolation between _win and 0, writing each value into the win text
 * with comma separators. StopActionActivator ends and stops the running action only if one exists.
 */
using System;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot78;
using Monosyne;
using Monosyne.Actions.Activators;
using Monosyne.Actions.Interval;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene2D;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Utils;
using TelmeRia;

namespace TelmeRia.Slot.Slot.Slot78
{
    public class Slot78FooterWithMultiplierView : FooterWithMultiplierView
    {
        protected override string MultiplierSymbol => "x";

        public Slot78FooterWithMultiplierView(AbstractNode footerNode) : base(footerNode)
        {
        }

        protected override AbstractIntervalAction BuildAddPointsAction(long value)
        {
            // _win is read when the action is built, not when it runs.
            var intAction = new InterpolateIntervalAction<long>().WithParameters(1000, _win, 0,
                (x1, x2, amount) => { return MathHelper.LinearInterpolation(x1, x2, amount); });
            intAction.ValueChange += (v) =>
            {
                _winText.GetTextLineRenderer().Text = StringFormater.StringSeparatedByCommaFromNumber(v);
            };

            return new SequenceInterval(base.BuildAddPointsAction(value), intAction);
        }

        /// <summary>
        /// End comes before Stop, and both are skipped when there is no activator or action.
        /// </summary>
        public void StopActionActivator()
        {
            if (_actionActivator != null && _actionActivator.Action != null)
            {
                _actionActivator.End();
                _actionActivator.Stop();
            }
        }
    }
}
