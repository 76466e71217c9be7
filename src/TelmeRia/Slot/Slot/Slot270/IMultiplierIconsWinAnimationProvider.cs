/*
 * Supplies the multiplier icons' swap animation as an interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal interface IMultiplierIconsWinAnimationProvider
    {
        AbstractIntervalAction GetSwapAnimation();
    }
}
