/*
 * Checks the average bet provider. Before any spin reports an average, it returns the bet
 * manager's current bet. Once the current spin carries an average bet feature, it returns that
 * value instead.
 */
using System.Collections.Generic;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot278.AverageBet;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace BrivaRix.Tests.Machines
{
    public class Slot278AverageBetTests
    {
        private sealed class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 7278;
            public bool IsInSlot => true;
        }

        private sealed class Responses : IStartGameResponseProvider, IResponseProvider<SpinResponse>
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
        public void TheResponsesAverageLineBetIsReadAndTheLineBetStandsInBeforeAnyIsKnown()
        {
            var bet = new Bet { BetManager = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, new EventAggregator()) };
            // A single bet of 100 on level 1, over 20 lines.
            bet.BetManager.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> { new GameFeatureModel { Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet } }
            });
            // The start spin has no features and Current is null, so no average is known yet.
            var responses = new Responses { Response = new StartGameResponse { SpinResponse = new SpinResponse() } };
            // The same responses object serves as both the start game provider and the spin
            // provider.
            var provider = new Slot278AverageBetProvider(responses, responses, bet);

            // With no average known, the bet of 100 comes back.
            Assert.Equal(100, provider.GetAverageBet());

            responses.Current = new SpinResponse
            {
                Features = new List<FeatureMessage> { new FeatureMessage { TriggerType = "AVERAGE_BET", Values = new List<object> { Newtonsoft.Json.Linq.JObject.Parse("{averageBet:75}") } } }
            };

            // The feature's averageBet of 75 now takes the place of the bet.
            Assert.Equal(75, provider.GetAverageBet());
        }
    }
}
