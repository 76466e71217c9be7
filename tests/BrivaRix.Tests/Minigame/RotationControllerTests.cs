/*
 * Checks RotationController spinning, braking and setting a wheel, and MedianFilter smoothing
 * frame times.
 */
using System;
using Monosyne;
using Slots.Common.Utils;
using TelmeRia.Minigame.Common;
using Xunit;

namespace BrivaRix.Tests.Minigame
{
    public class RotationControllerTests
    {
        private class Wheel : IRotateable
        {
            public float Angle { get; set; }
        }

        [Fact]
        public void SpinningWheelBrakesToRestWithTheSectorUnderTheLug()
        {
            var game = new Game();
            var wheel = new Wheel();
            var controller = new RotationController(wheel, null, 12, 90, game.FramePulse, 2f);
            float stoppingTime = -1;
            // Stopping reports a time, recorded here to show that StopAsync raised it before
            // returning.
            controller.Stopping += t => stoppingTime = t;

            controller.Start(100);
            for (var i = 0; i < 20; i++)
                game.Tick(TimeSpan.FromMilliseconds(16));
            Assert.NotEqual(0, wheel.Angle);

            var stopped = controller.StopAsync(3);
            Assert.True(stoppingTime > 0);
            // Up to 500 frames of 16 ms, eight seconds, for the braking to finish.
            for (var i = 0; i < 500 && !stopped.IsCompleted; i++)
                game.Tick(TimeSpan.FromMilliseconds(16));

            Assert.True(stopped.IsCompleted);
            Assert.Equal(0, wheel.Angle, 3);
            // One more frame after completion must leave the angle where the stop put it.
            game.Tick(TimeSpan.FromMilliseconds(16));
            Assert.Equal(0, wheel.Angle, 3);
        }

        [Fact]
        public void WheelThatDoesNotTurnIsSetOnTheSectorAtOnce()
        {
            var wheel = new Wheel();
            var controller = new RotationController(wheel, null, 14, 77.14285f, new Game().FramePulse, 4.5f);

            // A wheel that was never started completes StopAsync at once and is set straight to
            // the angle the test expects.
            Assert.True(controller.StopAsync(1).IsCompleted);
            Assert.Equal(51.42857f, wheel.Angle, 3);
        }

        [Fact]
        public void MedianFilterPassesNoSingleSlowFrameAndCapsLongRuns()
        {
            var filter = new MedianFilter(3, 75);
            float result = 0;
            foreach (var value in new[] { 16f, 16f, 500f })
                filter.AddValue(value, out result);
            // 16, 16, 500 has the median 16, so one slow frame does not pass through.
            Assert.Equal(16, result);

            // The last three values are now 16, 500 and 400, median 400, which comes out capped at
            // 75, the filter's second argument.
            filter.AddValue(400, out result);
            Assert.Equal(75, result);
        }
    }
}
