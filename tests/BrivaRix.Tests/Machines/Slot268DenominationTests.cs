/*
 * Checks the denomination controller against a real static-lines bet manager holding three bets.
 * The controller reports once at start whether the bet is past the denomination bet, then reports
 * only when a change of bet crosses it. The denomination bet id comes from the feature in the
 * start game response.
 */
using System.Collections.Generic;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace BrivaRix.Tests.Machines
{
    public class Slot268DenominationTests
    {
        private sealed class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 7268;
            public bool IsInSlot => true;
        }

        private sealed class Responses : IStartGameResponseProvider
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; set; }
        }

        private sealed class Bet : IBetManagerProvider
        {
            public GameFeatureManager BetManager { get; set; }
        }

        [Fact]
        public void TheControllerTellsTheStartStateThenOnlyBetsThatCrossTheLastDenominationBet()
        {
            // Three bets on level 1, with ids 1 to 3, worth 100, 300 and 500.
            var features = new List<GameFeatureModel>
            {
                new GameFeatureModel { Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 2, Value = 300, LevelId = 1, Type = GameFeatureType.Bet },
                new GameFeatureModel { Id = 3, Value = 500, LevelId = 1, Type = GameFeatureType.Bet }
            };
            // The bets are loaded into the manager before any provider or controller is built on
            // top of it.
            var bet = new Bet { BetManager = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, new EventAggregator()) };
            bet.BetManager.PostConstruction(new StartGameResponse { LinesCount = 20, GameFeatures = features });
            var start = new SpinResponse
            {
                Features = new List<FeatureMessage>
                {
                    new FeatureMessage { TriggerType = "DENOMINATION_FEATURE", Values = new List<object> { 1, 2 } }
                }
            };
            // The denomination feature sits in the start response's spin, not in a current spin.
            var data = new Slot268DenominationDataProvider(new Responses { Response = new StartGameResponse { SpinResponse = start } }, bet);
            var controller = new Slot268DenominationController(data, bet);
            var told = new List<bool>();
            // Each report is appended, so the list holds the reports in the order they came.
            controller.CrossedDenomination += told.Add;

            controller.Initialize();
            // Raises the bet from 100 to 300; the second raise below takes it to 500.
            bet.BetManager.IncreaseFeature();
            controller.Update();
            bet.BetManager.IncreaseFeature();
            controller.Update();

            // GetDenominationBetId gives 2, the last of the feature's values, 1 and 2.
            Assert.Equal(2, data.GetDenominationBetId());
            // Initialize reports false at a bet of 100. Only one of the two raises adds a report,
            // so a raise that does not cross bet id 2 stays silent.
            Assert.Equal(new[] { false, true }, told);
            Assert.True(controller.IsDenominationEnabled);
        }
    }
}
