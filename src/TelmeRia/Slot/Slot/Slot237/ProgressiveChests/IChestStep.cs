/*
 * Supplies the interval actions for one chest step: win, animation, reset, activate, update and
 * dimmed.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot237.ProgressiveChests {
    public interface IChestStep {
        AbstractIntervalAction WinAction { get; }
        AbstractIntervalAction AnimAction { get; }
        AbstractIntervalAction ResetAction { get; }
        AbstractIntervalAction ActivateAction { get; }
        AbstractIntervalAction UpdateAnimation { get; }
        AbstractIntervalAction DimmedAction { get; }
    }
}
