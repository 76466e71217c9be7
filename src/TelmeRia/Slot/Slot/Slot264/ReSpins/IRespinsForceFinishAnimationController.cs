/*
 * Provides the respin force-finish animation as an interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal interface IRespinsForceFinishAnimationController
    {
        AbstractIntervalAction GetForceFinishAnimation();
    }
}
