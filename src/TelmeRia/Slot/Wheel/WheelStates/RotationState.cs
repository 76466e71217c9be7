/*
 * At constant speed, the end angle advances by rotations per millisecond × 360 × duration, signed
 * by Direction.
 */
namespace TelmeRia.Slot.Wheel.WheelStates {
    public class RotationState : RotationStateBase {
        protected override float GetEndAngle(int duration) {
            return CurrentAngle + Speed.RotationsPerMillisecond * 360f * duration * Direction;
        }
    }
}
