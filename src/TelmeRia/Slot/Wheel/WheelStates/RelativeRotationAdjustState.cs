/*
 * Ends the constant-speed phase relative to the chosen sector. The target angle combines the
 * sector's median angle, through WheelUtils.GetDistance, with the circle-wrapped angle that a ramp
 * of _decelerateDuration covers.
 */
using Monosyne.Utils;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public class RelativeRotationAdjustState : RotationAdjustState {

        private float _stopAngle;

        private int _decelerateDuration;
        
        protected override float StopDistanceAngle =>
            WheelUtils.GetDistance(_stopAngle, 
                WheelUtils.AsCircleAngle(GetAccelerateDistance(_decelerateDuration)));
        
        /// <summary>
        /// The stop angle must be stored before the base call, because base preparation computes
        /// the duration from StopDistanceAngle.
        /// </summary>
        public override void PrepareAction(float currentAngle, IWheelSector stopSector) {
            _stopAngle = stopSector.Segment.MedianAngle;
            base.PrepareAction(currentAngle, stopSector);
        }

        public RelativeRotationAdjustState WithDecelerateDuration(int decelerateDuration) {
            _decelerateDuration = decelerateDuration;
            return this;
        }

        protected override void VerifyState() {
            base.VerifyState();
            if (_decelerateDuration == 0) ThrowIsNotAssigned(nameof(_decelerateDuration));
        }
    }
}
