using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;

namespace TelmeRia.Shared.Slot.Wheel.WheelStates
{
    /// <summary>
    /// Puts the wheel on the median of the stop sector at once (a zero-length action).
    /// </summary>
    public class InstantRotationState : RotationStateBase
    {
        private float _stopAngle;

        public override void PrepareAction(float currentAngle, IWheelSector stopSector)
        {
            _stopAngle = stopSector.Segment.MedianAngle;
            base.PrepareAction(currentAngle, stopSector);
        }

        protected override int GetDuration() => 0;

        protected override float GetEndAngle(int duration) => _stopAngle;
    }
}
