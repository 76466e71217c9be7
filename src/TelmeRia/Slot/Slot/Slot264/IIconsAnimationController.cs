/*
 * Returns the icons' win animation as an interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264
{
    public interface IIconsAnimationController
    {
        AbstractIntervalAction GetWinAnimation();
    }
}
