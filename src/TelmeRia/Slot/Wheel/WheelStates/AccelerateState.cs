/*
 * Ramps between rest and full speed: the end angle is the current angle plus half the distance
 * that constant speed would cover.
 */
using Monosyne.Utils;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public class AccelerateState : RotationStateBase {
        protected override float GetEndAngle(int duration) {
            return GetAccelerateDistance(duration);
        }

        protected override float GetAccelerateDistance(int duration) {
            return CurrentAngle + base.GetAccelerateDistance(duration);
        }
    }
}
