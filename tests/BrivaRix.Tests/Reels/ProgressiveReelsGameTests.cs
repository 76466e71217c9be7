/*
 * Checks that an auto spin falling due while auto spins are paused is held back and raised once
 * they are resumed. The test subclass exposes the protected counter and spin step, so auto spins
 * can run without the game state machine.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Xunit;

namespace BrivaRix.Tests.Reels
{
    public class ProgressiveReelsGameTests
    {
        /// <summary>
        /// Built with a null argument; the subclass only opens up protected members for the test.
        /// </summary>
        private class Game : ProgressiveReelsGame
        {
            public Game() : base(null)
            {
            }

            /// <summary>
            /// The run's first auto spin, as StartAutoSpin makes it (without the game state machine it waits on).
            /// </summary>
            public void StartAutoSpins(long count)
            {
                // Sets the remaining count directly before the first spin, as the real start
                // would.
                _autoSpinsCount = count;
                DoAutoSpin();
            }

            public void NextAutoSpin() => DoAutoSpin();
        }

        [Fact]
        public void AnAutoSpinDueWhilePausedWaitsAndIsMadeOnceResumed()
        {
            var game = new Game();
            var spins = new List<long>();
            game.AutoSpin += spins.Add;
            // The first spin is reported with the full count of 3.
            game.StartAutoSpins(3);

            game.SetPauseAutospins(true);
            // The spin is due while paused, so no new count is expected yet.
            game.NextAutoSpin();
            Assert.Equal(new long[] { 3 }, spins);

            game.SetPauseAutospins(false);
            // Resuming raises the held spin at once, and the count has dropped to 2.
            Assert.Equal(new long[] { 3, 2 }, spins);
        }
    }
}
