/*
 * Fixed tuning for Slot148's wheel: ramp time, spin time before stopping, full and minimum step,
 * per-frame slow-down as a fraction of the full step, and the sector distance at which slowing
 * starts.
 */
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    public class Slot148WheelOfFortuneParameters : IWheelOfFortuneParameters
    {
        public int Acceleration => 2000;
        public int Rotation => 5000;
        public float MovingDelta => 20;
        public float MinimumDelta => 8;
        public float DecelerationFactor => 0.02f;
        public int StartDecelerationItemsCount => 5;
    }
}
