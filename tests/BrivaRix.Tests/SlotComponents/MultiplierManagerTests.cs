/*
 * Checks how MultiplierManager picks a bet feature in PostConstruction from a StartGameResponse.
 * When the server sends Multiplier features it picks among them, and otherwise among the Bet
 * features. The chosen bet is kept per machine id, and a manager given that id in its constructor
 * starts on it. All managers share one TestGameSession, and each uses its own slot id.
 */
using System.Collections.Generic;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using Xunit;

namespace BrivaRix.Tests.SlotComponents
{
    public class MultiplierManagerTests
    {
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; }
            public bool IsInSlot => true;
        }

        /// <summary>
        /// Two Bet features of 100 and 200 at level 1, with four lines. The multipliers are listed
        /// as id 8 (value 3) before id 7 (value 2).
        /// </summary>
        private static StartGameResponse Start(bool withMultipliers)
        {
            var features = new List<GameFeatureModel>
            {
                new GameFeatureModel { Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 2, Value = 200, LevelId = 1, Type = GameFeatureType.Bet },
            };
            if (withMultipliers)
            {
                features.Add(new GameFeatureModel { Id = 8, Value = 3, LevelId = 1, Type = GameFeatureType.Multiplier });
                features.Add(new GameFeatureModel { Id = 7, Value = 2, LevelId = 1, Type = GameFeatureType.Multiplier });
            }
            return new StartGameResponse { LinesCount = 4, GameFeatures = features };
        }

        [Fact]
        public void TheBetIsChosenAmongTheMultipliersTheServerOffersOrElseAmongTheBets()
        {
            var session = new TestGameSession { CurrentLevel = 1, CurrentCoins = 1_000_000 };
            var withMultipliers = new MultiplierManager(new SlotId { CurrentSlotId = 9101 }, session, new EventAggregator());
            withMultipliers.PostConstruction(Start(true));

            // Id 7, value 2, is chosen first. TotalFeatureValue is then 2 × 4 lines = 8, and
            // IncreaseFeature moves on to id 8, value 3.
            Assert.Equal(7, withMultipliers.BetMultiplierId);
            Assert.Equal(8, withMultipliers.TotalFeatureValue);
            withMultipliers.IncreaseFeature();
            Assert.Equal(8, withMultipliers.BetMultiplierId);
            Assert.Equal(3, withMultipliers.FeatureValue);

            var withoutMultipliers = new MultiplierManager(new SlotId { CurrentSlotId = 9102 }, session, new EventAggregator());
            withoutMultipliers.PostConstruction(Start(false));
            // With no multipliers the first bet is chosen: id 1, worth 100, so the total is 100 ×
            // 4 lines = 400.
            Assert.Equal(1, withoutMultipliers.BetMultiplierId);
            Assert.Equal(400, withoutMultipliers.TotalFeatureValue);
        }

        [Fact]
        public void TheBetKeptForTheGivenMachineIdIsRestored()
        {
            var session = new TestGameSession { CurrentLevel = 1, CurrentCoins = 1_000_000 };
            var first = new MultiplierManager(new SlotId { CurrentSlotId = 9149 }, session, new EventAggregator());
            first.PostConstruction(Start(true));
            first.SetMaxFeature();

            // CurrentSlotId is 1, but the fourth argument names machine 9149. SetMaxFeature left
            // id 8 on that machine, and the new manager starts on id 8.
            var again = new MultiplierManager(new SlotId { CurrentSlotId = 1 }, session, new EventAggregator(), 9149);
            again.PostConstruction(Start(true));

            Assert.Equal(8, again.BetMultiplierId);
        }
    }
}
