/*
 * Builds the wheel's six states in order. They accelerate into idle speed, loop at idle, ramp from
 * idle to full speed, spin at full speed, decelerate to a stop distance, and end with a final
 * eased step. Each state's index, 0 to 5, matches its list position. The idle state is also stored
 * in IdleState so callers can end the idle loop.
 */
using TelmeRia.Shared.Slot.Wheel.WheelStates;
using TelmeRia.Slot.Wheel;
using System.Collections.Generic;
using TelmeRia.Slot.Wheel.WheelStates;
using TelmeRia.Slot.Wheel.WheelStates.Builder;
using Monosyne.Utils.Tweeners;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelStateBuilder : DefaultWheelStateBuilder<Slot263WheelConfig>
    {
        /// <summary>
        /// Overwritten by each Build call with that call's idle state; it stays null until Build
        /// has run.
        /// </summary>
        public InfinityRotationState IdleState;

        public override IReadOnlyList<IWheelState> Build(Slot263WheelConfig config)
        {

            var rotationSpeed = new RotationSpeed(config.RotationsPerSecond);
            var idleRotationSpeed = new RotationSpeed(config.IdleRotationsPerSecond);

            // Length of one idle turn, with 1000 read as milliseconds: 0.5 idle rotations per
            // second gives (int)(1000 / 0.5) = 2000.
            var oneRotationTime = (int)(1000f / config.IdleRotationsPerSecond);

            var preIdleAccelerateState = new AccelerateState().WithIndex(0)
                .WithDirection(config.Direction)
                .WithDuration(config.PreIdleAccelerateDuration)
                .WithRotationSpeed(idleRotationSpeed)
                .WithEasing((float t) => Cubic.EaseIn(t, 0, 1));

            var idleState = new InfinityRotationState().WithIndex(1)
                .WithDirection(config.Direction)
                .WithDuration(oneRotationTime)
                .WithRotationSpeed(idleRotationSpeed);

            // Starts at idle speed and eases in toward full speed over AccelerateDuration, so
            // leaving the idle loop does not jump in speed.
            var changeSpeedState = new ChangeSpeedRotationState().WithTargetSpeed(rotationSpeed)
                .WithRotationSpeed(idleRotationSpeed)
                .WithIndex(2)
                .WithDirection(config.Direction)
                .WithDuration(config.AccelerateDuration)
                .WithEasing((float t) => Cubic.EaseIn(t, 0, 1));

            var rotationState = new RotationState().WithIndex(3)
                .WithDirection(config.Direction)
                .WithDuration(config.RotationDuration)
                .WithRotationSpeed(rotationSpeed);

            // Ends by stop distance and deceleration time rather than by a fixed duration like the
            // other states.
            var decelerationState = new RelativeRotationAdjustState().WithDecelerateDuration(config.DecelerateDuration)
                .WithStopDistance(config.StopDistance)
                .WithIndex(4)
                .WithDirection(config.Direction)
                .WithRotationSpeed(rotationSpeed);

            // Reuses DecelerateDuration but eases out with a quadratic curve.
            var postAdjustrateState = new AccelerateState().WithIndex(5)
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithRotationSpeed(rotationSpeed)
                .WithEasing((float t) => Quad.EaseOut(t, 0, 1));

            // The cast changes nothing here, since idleState already has that type.
            IdleState = idleState as InfinityRotationState;

            return new List<IWheelState>
            {
                preIdleAccelerateState,
                idleState,
                changeSpeedState,
                rotationState,
                decelerationState,
                postAdjustrateState
            };
        }
    }
}
