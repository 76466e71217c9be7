/*
 * Runs at constant speed only until the wheel reaches StopDistanceAngle. StopDistance is given in
 * rotations, so 0.25 means 90 degrees.
 */
using System;
using Monosyne.Utils;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public class RotationAdjustState : RotationState {
        
        protected float StopDistance;

        protected virtual float StopDistanceAngle => WheelUtils.AsCircleAngle(360f * StopDistance);
        
        /// <summary>
        /// Time is distance divided by degrees per millisecond, rounded by Convert.ToInt32; a
        /// distance of zero or less gives a zero duration.
        /// </summary>
        protected override int GetDuration() {
            var distance = WheelUtils.GetDistance(StopDistanceAngle, CurrentAngle, Direction);
            if (distance <= 0f) return 0;
            var duration = distance / Speed.AnglePerMillisecond;
            
            return Convert.ToInt32(duration);
        }
        
        public RotationAdjustState WithStopDistance(float rotationsPerSecond) {
            StopDistance = rotationsPerSecond;
            return this;
        }
        
        protected override void VerifyState() {
            base.VerifyState();
            if (StopDistance <= 0f) ThrowIsNotAssigned(nameof(StopDistance));
        }
    }
}
