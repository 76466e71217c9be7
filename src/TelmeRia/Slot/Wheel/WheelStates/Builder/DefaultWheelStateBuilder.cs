/*
 * Builds the standard four-phase wheel run from a config: an eased-in acceleration, constant
 * rotation, an adjusting phase whose length depends on the stop sector, and an eased-out stop over
 * DecelerateDuration. All four share one RotationSpeed and one direction, and indices 0–3 give
 * their run order.
 */
using System.Collections.Generic;
using Monosyne.Utils.Tweeners;

namespace TelmeRia.Slot.Wheel.WheelStates.Builder {
    public class DefaultWheelStateBuilder<TConfig> where TConfig : IWheelConfig {
        public virtual IReadOnlyList<IWheelState> Build(TConfig config) {
            var speed = new RotationSpeed(config.RotationsPerSecond);

            var accelerate = new AccelerateState()
                .WithIndex(0) 
                .WithDirection(config.Direction)
                .WithDuration(config.AccelerateDuration)
                .WithRotationSpeed(speed)
                .WithEasing(t => Cubic.EaseIn(t, 0f, 1f));
            
            var rotation = new RotationState()
                .WithIndex(1)
                .WithDirection(config.Direction)
                .WithDuration(config.RotationDuration)
                .WithRotationSpeed(speed);
            
            // The subclass-specific With calls come first because the shared With methods return
            // RotationStateBase, which does not expose them.
            var decelerate = new RelativeRotationAdjustState()
                .WithDecelerateDuration(config.DecelerateDuration)
                .WithStopDistance(config.StopDistance)
                .WithIndex(2)
                .WithDirection(config.Direction)
                .WithRotationSpeed(speed);
            
            // The stop reuses AccelerateState: the quadratic ease-out makes it slow down while it
            // still covers half the constant-speed distance.
            var stop = new AccelerateState()
                .WithIndex(3) 
                .WithDirection(config.Direction)
                .WithDuration(config.DecelerateDuration)
                .WithRotationSpeed(speed)
                .WithEasing(t => Quad.EaseOut(t, 0f, 1f));
            
            return new List<IWheelState> {
                accelerate,
                rotation,
                decelerate,
                stop
            };
        }
    }
}
