/*
 * A fadeable object: its component plus interval actions that show and hide it.
 */
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Shared.Slot.SlotCommon
{
    public interface IFaderObject
    {
        GameComponent FaderObject { get; }
        AbstractIntervalAction GetShowFadeAnimation();
        AbstractIntervalAction GetHideFadeAnimation();
    }
}
