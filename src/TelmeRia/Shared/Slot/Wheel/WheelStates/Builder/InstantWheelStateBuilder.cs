using System.Collections.Generic;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;

namespace TelmeRia.Shared.Slot.Wheel.WheelStates.Builder
{
    /// <summary>
    /// States of a wheel shown without a spin: one state that sets it on the stop sector.
    /// </summary>
    public class InstantWheelStateBuilder
    {
        public IReadOnlyList<IWheelState> Build(IWheelConfig config)
        {
            var instant = new InstantRotationState()
                .WithIndex(0)
                .WithDirection(config.Direction)
                .WithRotationSpeed(new RotationSpeed(config.RotationsPerSecond));

            return new List<IWheelState> { instant };
        }
    }
}
