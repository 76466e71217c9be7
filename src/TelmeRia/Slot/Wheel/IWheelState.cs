using System;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// One stage of a wheel spin (accelerate, rotate, adjust to the stop sector...). The controller runs
    /// the states in the order of their Index.
    /// </summary>
    public interface IWheelState
    {
        event Action<float> AngleChanged;

        int Index { get; }

        int Duration { get; }

        /// <summary>
        /// The action built by the last PrepareAction.
        /// </summary>
        AbstractIntervalAction Action { get; }

        void PrepareAction(float currentAngle, IWheelSector stopSector);
    }
}
