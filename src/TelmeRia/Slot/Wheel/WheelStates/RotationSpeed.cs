/*
 * Converts a speed in rotations per second, once, into rotations and degrees per millisecond with
 * WheelUtils conversions; all fields are readonly.
 */
namespace TelmeRia.Slot.Wheel.WheelStates {
    public class RotationSpeed {
        public readonly float RotationsPerSecond;
        public readonly float RotationsPerMillisecond;
        public readonly float AnglePerMillisecond;

        public RotationSpeed(float rotationsPerSecond) {
            RotationsPerSecond = rotationsPerSecond;
            RotationsPerMillisecond = WheelUtils.ToRotationsPerMillisecond(rotationsPerSecond);
            AnglePerMillisecond = WheelUtils.ToAnglePerMillisecond(RotationsPerMillisecond);
        }
    }
}
