/*
 * Checks that the upgrade button's progress animator changes the shown value only when the game's
 * frame pulse ticks, and that a new target set part-way starts from the last value shown instead
 * of jumping.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.UpgradeButton;

namespace BrivaRix.Tests.Engine
{
    public class AnimatorTests
    {
        [Fact]
        public void UpgradeButtonProgressRunsOnTheFramesToItsTargetAndANewTargetStartsWhereItStopped()
        {
            var game = new Game();
            var shown = new List<float>();
            var animator = new UpgradeButtonProgressAnimator(shown.Add, game.FramePulse);

            animator.SetProgress(1f);
            // Ten 25 ms frames, 250 ms in all, are not enough to reach the target of 1.
            for (var i = 0; i < 10; i++) game.Tick(TimeSpan.FromMilliseconds(25));
            var stoppedAt = shown[shown.Count - 1];
            Assert.InRange(stoppedAt, 0.4f, 0.6f);

            animator.SetProgress(0f);
            game.Tick(TimeSpan.FromMilliseconds(25));
            // One frame after the new target is set, the last shown value is still the one it
            // stopped at, so the new run starts from there.
            Assert.Equal(stoppedAt, shown[shown.Count - 1]);
            // 25 more frames, 625 ms, are enough to land exactly on 0.
            for (var i = 0; i < 25; i++) game.Tick(TimeSpan.FromMilliseconds(25));
            Assert.Equal(0f, shown[shown.Count - 1]);
        }
    }
}
