/*
 * Builds the four wheel rotation states for Slot249 in a fixed order, with indices 0 to 3. They
 * are a constant-speed spin, a slowdown to the deceleration speed, an adjust state that uses the
 * stop distance, and a final spin at the slow speed. All four share the configured direction, and
 * the last three each last DecelerateDuration.
 */
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;
using TelmeRia.Slot.Wheel.WheelStates.Builder;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    public class Slot249WheelStateBuilder : DefaultWheelStateBuilder<Slot249WheelConfig>
    {
        public override IReadOnlyList<IWheelState> Build(Slot249WheelConfig config)
        {
            var states = new List<IWheelState>();

            var rotationSpeed = new RotationSpeed(config.RotationsPerSecond);
            // The slow speed is the base rate times DecelerationFactor; 2 rotations per second
            // with a factor of 0.25 gives 0.5.
            var decelerationSpeed = new RotationSpeed(config.RotationsPerSecond * config.DecelerationFactor);

            RotationStateBase acceleration = new RotationState()
                .WithDirection(config.Direction)
                .WithDuration(config.RotationDuration)
                .WithIndex(0)
                .WithRotationSpeed(rotationSpeed);

            // Starts at full speed and moves toward the slow speed over DecelerateDuration.
            RotationStateBase decelerateDown = new ChangeSpeedRotationState()
                .WithTargetSpeed(decelerationSpeed)
                .WithIndex(1)
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithRotationSpeed(rotationSpeed);

            // The adjust state gets its decelerate duration and stop distance through its own
            // setters before the common setters run.
            RotationStateBase adjustState = new Slot221RelativeRotationAdjustState()
                .WithDecelerateDuration(config.DecelerateDuration)
                .WithStopDistance(config.StopDistance);
            adjustState = adjustState
                .WithIndex(2)
                .WithDirection(config.Direction)
                .WithRotationSpeed(decelerationSpeed)
                .WithDuration(config.DecelerateDuration);

            // The Slot249 bonus processor waits for index 3 to start the cursor drop.
            var rotateBeforeStop = new RotationState()
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithIndex(3)
                .WithRotationSpeed(decelerationSpeed);

            // The list order matches the indices 0 to 3.
            states.Add(acceleration);
            states.Add(decelerateDown);
            states.Add(adjustState);
            states.Add(rotateBeforeStop);

            return states;
        }
    }
}
