/*
 * Checks that an infinity rotation keeps turning past its duration and only finishes when it is
 * told to complete.
 */
using TelmeRia.Shared.Slot.Wheel.WheelStates;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.WheelStates;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Wheel;

namespace BrivaRix.Tests.Popups
{
    public class InfinityRotationStateTests
    {
        [Fact]
        public void IdleTurnRepeatsUntilCompleteThenEnds()
        {
            var state = new InfinityRotationState();
            state.WithIndex(1).WithDirection(WheelDirection.Left).WithDuration(1000).WithRotationSpeed(new RotationSpeed(1f));
            float angle = -1f;
            state.AngleChanged += a => angle = a;

            state.PrepareAction(0f, null);
            var action = state.Action;
            // 25 steps of 100 come to 2500, two and a half times the 1000 duration. Each step
            // still returns false, so the turn repeats instead of ending.
            for (var i = 0; i < 25; i++) Assert.False(action.Step(100f));
            Assert.InRange(angle, 179f, 181f); // half way through the third turn: still reported

            // Only this explicit call ends the action; stepping alone never did.
            state.Complete();
            Assert.True(action.IsDone);
        }
    }
}
