/*
 * Drives StaticLinesBetManager through a fixed start-game response with a 20-line machine and
 * three bets that open at levels 1, 5 and 10. The tests check four things: the offered bets follow
 * the player's level, line changes are ignored, FixFeature steps the bet down until the coins
 * cover it, and the last bet is remembered per slot id. Every manager is built through Manager,
 * which runs PostConstruction before any bet property is read.
 */
using System;
using System.Collections.Generic;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class StaticLinesBetManagerTests
    {
        /// <summary>
        /// Slot id storage that always reports being in a slot; the slot id it holds is what the
        /// remembered bet is tied to.
        /// </summary>
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; }
            public bool IsInSlot => true;
        }

        /// <summary>
        /// The bets are listed out of value order, with Id 3 first. The tests still expect Id 1 as
        /// the opening bet, so list order is not what decides it.
        /// </summary>
        private static StartGameResponse Start() => new StartGameResponse
        {
            LinesCount = 20,
            GameFeatures = new List<GameFeatureModel>
            {
                new GameFeatureModel { Id = 3, Value = 500, LevelId = 10, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 2, Value = 200, LevelId = 5, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 9, Value = 20, Type = GameFeatureType.Line },
            }
        };

        private static StaticLinesBetManager Manager(TestGameSession session, int slotId)
        {
            var manager = new StaticLinesBetManager(new SlotId { CurrentSlotId = slotId }, session, new EventAggregator());
            manager.PostConstruction(Start());
            return manager;
        }

        [Fact]
        public void BetLevelsOpenWithThePlayersLevelAndLinesStayAtTheMachinesCount()
        {
            var session = new TestGameSession { CurrentLevel = 5, CurrentCoins = 1_000_000 };
            var manager = Manager(session, 9001);

            // At level 5 only Ids 1 and 2 are open, and the total is 100 per line times 20 lines,
            // which gives 2000.
            Assert.Equal(1, manager.BetId);
            Assert.Equal(2000, manager.TotalFeatureValue);

            manager.SetMaxFeature();
            Assert.Equal(2, manager.BetId);
            manager.IncreaseFeature();
            Assert.Equal(2, manager.BetId);
            // Id 3 needs level 10, so IncreaseFeature stays on Id 2; the maximum total is 200 × 20
            // = 4000.
            Assert.Equal(4000, manager.MaxFeatureValue);

            manager.DecreaseLines();
            Assert.Equal(20, manager.LinesCount);

            manager.SetFeatureValue(150);
            // A value of 150 sits between the 100 and 200 bets and comes back as 100.
            Assert.Equal(100, manager.FeatureValue);
            manager.SetFeatureValue(1);
            Assert.Equal(1, manager.BetId);
        }

        [Fact]
        public void FixFeatureLowersTheBetUntilTheCoinsCoverIt()
        {
            var session = new TestGameSession { CurrentLevel = 10, CurrentCoins = 1_000_000 };
            // Each test uses its own slot ids because a new manager picks up the last bet saved
            // for its slot, and that saved bet outlives the manager instance.
            var manager = Manager(session, 9002);
            manager.SetMaxFeature();

            session.CurrentCoins = 4500;
            // The max bet, Id 3, totals 500 × 20 = 10000, which is more than 4500 coins;
            // FixFeature then drops to 200, since 200 × 20 = 4000 fits.
            Assert.False(manager.ValidateBet());
            manager.FixFeature();
            Assert.Equal(200, manager.FeatureValue);

            session.CurrentCoins = 10;
            manager.FixFeature();
            // Even the lowest total, 2000, exceeds 10 coins, so FixFeature stops at Id 1 and the
            // bet stays invalid.
            Assert.Equal(1, manager.BetId);
            Assert.False(manager.ValidateBet());
        }

        [Fact]
        public void TheLastBetOfAMachineComesBackClampedToThePlayersLevel()
        {
            var session = new TestGameSession { CurrentLevel = 10, CurrentCoins = 1_000_000 };
            Manager(session, 9003).SetMaxFeature();

            Assert.Equal(3, Manager(session, 9003).BetId);
            Assert.Equal(1, Manager(session, 9004).BetId);

            session.CurrentLevel = 5;
            // The saved Id 3 is above what level 5 opens, so it comes back clamped to Id 2.
            Assert.Equal(2, Manager(session, 9003).BetId);
        }
    }
}
