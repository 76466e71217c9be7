/*
 * Builds the wheel's four-stage spin in list order, with indices 0 to 3 matching that order and
 * one direction shared by all stages. The stages are: spin at the configured speed, slow to that
 * speed times DecelerationFactor, adjust to land using StopDistance, then keep rotating at the
 * slowed speed.
 */
namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    using System.Collections.Generic;
    using TelmeRia.Slot.Wheel;
    using TelmeRia.Slot.Wheel.WheelStates;
    using TelmeRia.Slot.Wheel.WheelStates.Builder;

    public class Slot221WheelStateBuilder : DefaultWheelStateBuilder<Slot221WheelConfig>
    {
        public override IReadOnlyList<IWheelState> Build(Slot221WheelConfig config)
        {
            var states = new List<IWheelState>();
            var runningSpeed = new RotationSpeed(config.RotationsPerSecond);
            // At 2 rotations per second and a factor of 0.25, this gives 0.5.
            var deceleratingSpeed = new RotationSpeed(config.RotationsPerSecond * config.DecelerationFactor);
            var runningState = new RotationState()
                .WithDirection(config.Direction)
                .WithDuration(config.RotationDuration)
                .WithIndex(0)
                .WithRotationSpeed(runningSpeed);
            // Starts at the running speed and moves to the slowed speed over DecelerateDuration.
            var decelerationState = new ChangeSpeedRotationState()
                .WithTargetSpeed(deceleratingSpeed)
                .WithIndex(1)
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithRotationSpeed(runningSpeed);
            // Runs at the slowed speed and is given StopDistance and the deceleration time, which
            // it uses to place the stop.
            var adjustState = new Slot221RelativeRotationAdjustState()
                .WithDecelerateDuration(config.DecelerateDuration)
                .WithStopDistance(config.StopDistance)
                .WithIndex(2)
                .WithDirection(config.Direction)
                .WithRotationSpeed(deceleratingSpeed)
                .WithDuration(config.DecelerateDuration);
            var stopState = new RotationState()
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithIndex(3)
                .WithRotationSpeed(deceleratingSpeed);
            // The list order is the order the states run in, and it must stay in step with the
            // WithIndex values.
            states.Add(runningState);
            states.Add(decelerationState);
            states.Add(adjustState);
            states.Add(stopState);
            return states;
        }
    }
}
