using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Xunit;

namespace BrivaRix.Tests.Reels
{
    public class ProgressiveReelsGameTests
    {
        private class Game : ProgressiveReelsGame
        {
            public Game() : base(null)
            {
            }

            public void NextAutoSpin() => DoAutoSpin();
        }

        [Fact]
        public void AnAutoSpinDueWhilePausedWaitsAndIsMadeOnceResumed()
        {
            var game = new Game();
            var spins = new List<long>();
            game.AutoSpin += spins.Add;
            game.StartAutoSpin(3);

            game.SetPauseAutospins(true);
            game.NextAutoSpin();
            Assert.Equal(new long[] { 3 }, spins);

            game.SetPauseAutospins(false);
            Assert.Equal(new long[] { 3, 2 }, spins);
        }
    }
}
