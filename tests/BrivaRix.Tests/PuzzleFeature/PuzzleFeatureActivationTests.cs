/*
 * Checks that puzzle feature activation follows the current bet. A static-lines bet manager is
 * built with four level-1 bet features worth 100, 200, 300 and 400, and a start spin response
 * carries the denomination feature. Selecting each bet then yields the expected status and the bet
 * needed to activate or advance the feature. A machine whose response has no features is expected
 * to report the feature as not allowed.
 */
using System.Collections.Generic;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using Xunit;

namespace BrivaRix.Tests.PuzzleFeature
{
    public class PuzzleFeatureActivationTests
    {
        /// <summary>
        /// Reports a fixed slot id and always being in a slot.
        /// </summary>
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; }
            public bool IsInSlot => true;
        }

        /// <summary>
        /// Feature ids 1 to 4 map to bet values id × 100, so SetFeatureId(3) selects 300. The
        /// session is at level 10 with a million coins, and the start response sets 10 lines.
        /// </summary>
        private static GameFeatureManager Bets(int slotId)
        {
            var manager = new StaticLinesBetManager(new SlotId { CurrentSlotId = slotId },
                new TestGameSession { CurrentLevel = 10, CurrentCoins = 1_000_000 }, new EventAggregator());
            var features = new List<GameFeatureModel>();
            for (var id = 1; id <= 4; id++)
            {
                features.Add(new GameFeatureModel { Id = id, Value = id * 100, LevelId = 1, Type = GameFeatureType.Bet });
            }

            manager.PostConstruction(new StartGameResponse { LinesCount = 10, GameFeatures = features });
            return manager;
        }

        /// <summary>
        /// Wraps the given values as the values of a single denomination feature.
        /// </summary>
        private static SpinResponse Start(params object[] denominations)
        {
            return new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage { TriggerType = "DENOMINATION_FEATURE", Values = new List<object>(denominations) }
                }
            };
        }

        [Fact]
        public void TheBetPicksTheCollectibleLevelAndTheBetToPlayForTheNextOne()
        {
            var bets = Bets(9301);
            // The denominations 2, 3 and 4 together with bets 100 to 400 give the expectations
            // below: 200 is the lowest activating bet and 400 the highest.
            var manager = new PuzzleFeatureActivationFactory().Create(bets, Start(2, 3, 4));

            // Bet 100 is below the min level's 200.
            bets.SetFeatureId(1);
            Assert.Equal(PuzzleProgressFeatureStatus.Deactivated, manager.GetStatus());
            Assert.Equal(200, manager.GetMinFeatureActivationBet());

            bets.SetFeatureId(3);
            // Bet 300 collects but is not the top, so the bet to play for the next level is 400.
            Assert.Equal(PuzzleProgressFeatureStatus.MoreCollectible, manager.GetStatus());
            Assert.Equal(400, manager.GetMinFeatureActivationBet());

            bets.SetFeatureId(4);
            // Bet 400 is the maximum, so the status is max collectible and the reported bet stays
            // 400.
            Assert.Equal(PuzzleProgressFeatureStatus.MaxCollectible, manager.GetStatus());
            Assert.Equal(400, manager.GetMinFeatureActivationBet());
        }

        [Fact]
        public void AMachineWithoutDenominationsDoesNotAllowTheFeature()
        {
            // Here the manager is built directly rather than by the factory, with an empty feature
            // list and so no denominations at all.
            var manager = new PuzzleFeatureActivationManager(Bets(9302), new SpinResponse { Features = new List<FeatureMessage>() });

            Assert.Equal(PuzzleProgressFeatureStatus.NotAllowed, manager.GetStatus());
        }
    }
}
