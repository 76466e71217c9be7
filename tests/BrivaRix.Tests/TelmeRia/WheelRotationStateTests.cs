/*
 * Checks the end angle RotationState computes for a timed right turn, and that preparing a state
 * with missing settings throws.
 */
using System;
using TelmeRia.Slot.Wheel.WheelStates;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace BrivaRix.Tests.TelmeRia
{
    public class WheelRotationStateTests
    {
        [Fact]
        public void ARightTurnAtOneRotationPerSecondGoesBack180DegreesInHalfASecond()
        {
            var state = new RotationState().WithIndex(0).WithDirection(WheelDirection.Right)
                .WithRotationSpeed(new RotationSpeed(1f)).WithDuration(500);

            state.PrepareAction(200f, null);

            // Starting at 200 and going back half a turn (180) gives 20. If the action is not a
            // float interpolation, NaN makes the check fail.
            Assert.Equal(20f, state.Action is Monosyne.Actions.Interval.InterpolateIntervalAction<float> a ? a.EndValue : float.NaN, 3);
            // Only an index is set here, with no direction, speed or duration.
            Assert.Throws<InvalidOperationException>(() => new RotationState().WithIndex(0).PrepareAction(0f, null));
        }
    }
}
