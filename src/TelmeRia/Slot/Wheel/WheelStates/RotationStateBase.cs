/*
 * Base class for wheel rotation phases. A state is configured through the fluent With methods, and
 * PrepareAction then checks that speed, direction and index were set. It records the start angle,
 * takes the duration and builds an interpolation action from the start angle to the subclass's end
 * angle, shaped by TimeFunction. On each tick the value is wrapped to a circle angle and raised
 * through AngleChanged, and when the action finishes both handlers are detached.
 */
using System;
using Monosyne.Actions.Interval;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace TelmeRia.Slot.Wheel.WheelStates {
    public abstract class RotationStateBase : IWheelState {

        public event Action<float> AngleChanged;
        
        /// <summary>
        /// -1 marks an unassigned index, which VerifyState rejects.
        /// </summary>
        public int Index { get; private set; } = -1;

        public int Duration { get; protected set; }

        /// <summary>
        /// Signed multiplier taken from WheelDirection; zero means unset.
        /// </summary>
        protected int Direction;
        protected RotationSpeed Speed;
        
        protected float CurrentAngle;

        /// <summary>
        /// Reshapes the elapsed time fraction before interpolation; it stays linear unless
        /// WithEasing replaces it.
        /// </summary>
        protected Func<float, float> TimeFunction;

        public virtual AbstractIntervalAction Action => _action;
        protected InterpolateIntervalAction<float> _action;

        protected RotationStateBase() {
            TimeFunction = Linear.LinearOnUnitIntervalDelegate;
        }
        
        public virtual void PrepareAction(float currentAngle, IWheelSector stopSector) {
            VerifyState();

            CurrentAngle = currentAngle;
            // The duration is taken first because GetEndAngle depends on it.
            int duration = GetDuration();
            _action = new InterpolateIntervalAction<float> {
                StartValue = currentAngle,
                EndValue = GetEndAngle(duration),
                DurationInMilliseconds = duration,
                
                InterpolateFunction = MathHelper.LinearFloatInterpolationDelegate,
                TimeFunction = TimeFunction
            };
            _action.ValueChange += OnValueChanged;
            _action.Done += OnActionDone;
        }

        /// <summary>
        /// Detaching both handlers means a finished action no longer calls into this state.
        /// </summary>
        protected virtual void OnActionDone() {
            _action.Done -= OnActionDone;
            _action.ValueChange -= OnValueChanged;
        }

        protected virtual void OnValueChanged(float value) {
            var angle = WheelUtils.AsCircleAngle(value);
            AngleChanged?.Invoke(angle);
        }

        protected virtual int GetDuration() {
            return Duration;
        }

        protected abstract float GetEndAngle(int duration);

        /// <summary>
        /// Distance of a linear ramp between rest and full speed, which is half the constant-speed
        /// distance: at 0.36 degrees per millisecond over 1000 ms it is 180 degrees, signed by
        /// Direction.
        /// </summary>
        protected virtual float GetAccelerateDistance(int duration) {
            return Direction * Speed.RotationsPerMillisecond * 360f * duration * 0.5f;
        }
        
        protected virtual void VerifyState() {
            if (Speed == null) ThrowIsNotAssigned(nameof(Speed));
            if (Direction == 0) ThrowIsNotAssigned(nameof(Direction));
            if (Index < 0) ThrowIsNotAssigned(nameof(Index));
        }
        
        protected void ThrowIsNotAssigned(string name) {
            throw new InvalidOperationException($"{name} is not assigned");
        }
        
        public RotationStateBase WithIndex(int index) {
            Index = index;
            return this;
        }

        public RotationStateBase WithDirection(WheelDirection direction) {
            Direction = (int)direction;
            return this;
        }

        public RotationStateBase WithRotationSpeed(RotationSpeed speed) {
            Speed = speed;
            return this;
        }

        public RotationStateBase WithDuration(int duration) {
            Duration = duration;
            return this;
        }

        public RotationStateBase WithEasing(Func<float, float> easingFunc) {
            TimeFunction = easingFunc;
            return this;
        }
    }
}
