/*
 * Builds the four wheel states used for a spin from a wheel config: accelerate, constant rotation,
 * a relative adjust that decelerates, and a final eased stop. All four share the config's
 * direction and one rotation speed, and their indexes 0 to 3 match their order in the list.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;
using TelmeRia.Slot.Wheel.WheelStates.Builder;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    public class Slot263WheelOfFortuneStateBuilder : DefaultWheelStateBuilder<IWheelConfig>
    {
        public override IReadOnlyList<IWheelState> Build(IWheelConfig config)
        {
            // One speed object is shared by all four states.
            var rotationPerSecond = new RotationSpeed(config.RotationsPerSecond);

            var accelerate = new AccelerateState()
                .WithIndex(0)
                .WithDirection(config.Direction)
                .WithDuration(config.AccelerateDuration)
                .WithRotationSpeed(rotationPerSecond)
                .WithEasing(t => Cubic.EaseIn(t, 0, 1));

            var rotate = new RotationState()
                .WithIndex(1)
                .WithDirection(config.Direction)
                .WithDuration(config.RotationDuration)
                .WithRotationSpeed(rotationPerSecond);

            // Takes both the decelerate duration and the stop distance, and has no duration of its
            // own.
            var rotateAdjust = new RelativeRotationAdjustState()
                .WithDecelerateDuration(config.DecelerateDuration)
                .WithStopDistance(config.StopDistance)
                .WithIndex(2)
                .WithDirection(config.Direction)
                .WithRotationSpeed(rotationPerSecond);

            // An AccelerateState reused as the stop, over the decelerate duration, with a Back
            // ease-out that overshoots past 1 before settling.
            var stop = new AccelerateState()
                .WithIndex(3)
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithRotationSpeed(rotationPerSecond)
                .WithEasing(t => Back.EaseOut(t, 0, 1));

            return new List<IWheelState>
            {
                accelerate,
                rotate,
                rotateAdjust,
                stop,
            };
        }
    }
}
