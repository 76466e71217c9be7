/*
 * Drives a CountdownWrapper with game ticks. The callback receives the time left on the first
 * tick. Re-initializing with an end time already passed reports zero and calls the finish action
 * exactly once.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Slots.Common.Timer;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class CountdownWrapperTests
    {
        [Fact]
        public void TellsTheTimeLeftOnceASecondAndFinishesOnce()
        {
            var game = new Game();
            var told = new List<TimeSpan>();
            var countdown = new CountdownWrapper(game);

            countdown.Initialize(told.Add, DateTime.UtcNow.AddHours(1));
            game.Tick(TimeSpan.FromMilliseconds(16));
            Assert.Single(told);
            // An end one hour ahead, measured after a 16 ms tick, gives just under 60 minutes,
            // hence the 59.9 to 60 range.
            Assert.InRange(told[0].TotalMinutes, 59.9, 60);

            var finished = 0;
            countdown.Initialize(told.Add, DateTime.UtcNow.AddSeconds(-1), () => finished++);
            game.Tick(TimeSpan.FromMilliseconds(16));

            Assert.Equal(TimeSpan.Zero, told[told.Count - 1]);
            Assert.Equal(1, finished);
        }
    }
}
