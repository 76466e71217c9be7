/*
 * Wraps a supplied interval action as a wheel state: Duration is the action's milliseconds
 * truncated to int, preparation does nothing, and AngleChanged is never raised.
 */
using System;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public class EmptyState : IWheelState {
        public event Action<float> AngleChanged;
        public int Index { get; }
        public int Duration => (int)Action.DurationInMilliseconds;
        public AbstractIntervalAction Action { get; }
        public EmptyState(int index, AbstractIntervalAction action) {
            Index = index;
            Action = action;
        }
        public void PrepareAction(float currentAngle, IWheelSector stopSector) {
        }
    }
}
