/*
 * Changes the wheel's speed from Speed to TargetSpeed over Duration. The interval action
 * interpolates the speed rather than the angle, and each tick integrates that speed into the
 * angle. The base class then wraps the resulting angle to a circle angle and raises it through
 * AngleChanged.
 */
using System;
using Monosyne.Actions.Interval;
using Monosyne.Utils;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public class ChangeSpeedRotationState : RotationStateBase {
        protected float LastSpeed { get; set; }
        protected float LastTime { get; set; }
        
        protected RotationSpeed TargetSpeed;

        /// <summary>
        /// Replaces the base preparation so that the action's values are in degrees per
        /// millisecond. LastSpeed and LastTime are reset so that a reused state starts integrating
        /// from the beginning.
        /// </summary>
        public override void PrepareAction(float currentAngle, IWheelSector stopSector) {
            LastSpeed = 0f;
            LastTime = 0f;
            
            VerifyState();

            CurrentAngle = currentAngle;
            int duration = GetDuration();
            _action = new InterpolateIntervalAction<float> {
                StartValue = Speed.AnglePerMillisecond,
                EndValue = TargetSpeed.AnglePerMillisecond,
                DurationInMilliseconds = duration,
                
                InterpolateFunction = MathHelper.LinearFloatInterpolationDelegate,
                TimeFunction = TimeFunction
            };
            _action.ValueChange += OnValueChanged;
            _action.Done += OnActionDone;
        }

        protected override void OnValueChanged(float value) {
            float dt = _action.ElapsedTime - LastTime;
            float currentSpeed = value; // ^ модельная скорость в данный момент
            // Trapezoid step: when the speed goes from 0.36 to 0.72 degrees per millisecond over
            // 10 ms, the angle moves 0.5 × 1.08 × 10 = 5.4 degrees in Direction.
            CurrentAngle += Direction * 0.5f * (currentSpeed + LastSpeed) * dt; // ~ от точки А до точки Б
            LastSpeed = currentSpeed; // ^ текущая скорость станет последней при следующем вызове метода
            LastTime = _action.ElapsedTime; // пошли дальше по времени
            
            base.OnValueChanged(CurrentAngle);
        }

        protected override float GetEndAngle(int duration) {
            throw new NotSupportedException("distance calculation is performing every frame, so result distance is not calculated until last frame");
        }

        public ChangeSpeedRotationState WithTargetSpeed(RotationSpeed speed) {
            TargetSpeed = speed;
            return this;
        }

        protected override void VerifyState() {
            base.VerifyState();
            if (TargetSpeed == null) ThrowIsNotAssigned(nameof(TargetSpeed));
        }
    }
}
