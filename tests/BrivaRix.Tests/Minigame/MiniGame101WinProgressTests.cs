/*
 * Checks that MiniGame101 keeps one win counter per symbol and reports the counters with each
 * pick.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using TelmeRia.Minigame.Minigame.MiniGame101;
using Xunit;

namespace BrivaRix.Tests.Minigame
{
    public class MiniGame101WinProgressTests
    {
        private class Picks : MiniGame101
        {
            public Picks() : base(null, new MinigameStartParams(), 101, new SlotsGame()) { }

            /// <summary>
            /// Feeds one BonusLevelResponse whose levelAmount is the picked value through the
            /// game's conversion and keeps the last RoundMessage it yields.
            /// </summary>
            public RoundMessage Pick(int value) =>
                ConvertResponseToMessage(new BonusLevelResponse { levelAmount = value }, 0).OfType<RoundMessage>().Last();
        }

        [Fact]
        public void EachPickStepsItsSymbolsCounterAndReportsTheCountersAsTheyStoodThen()
        {
            var game = new Picks();

            var firstAnchor = game.Pick(2);
            var secondAnchor = game.Pick(2);
            var wild = game.Pick(0);

            Assert.Equal((1, 2), ((int)firstAnchor["WinStep"], (int)secondAnchor["WinStep"]));
            // This is read after the later picks and still shows the first pick's counters, so
            // each message holds its own snapshot rather than the live list.
            Assert.Equal(new List<int> { 0, 1, 0, 0 }, firstAnchor["WinProgress"]);
            Assert.Equal(new List<int> { 1, 3, 1, 1 }, wild["WinProgress"]);
        }
    }
}
