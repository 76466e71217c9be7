/*
 * Builds a ProgressiveStateJackpotDataProvider over a fixed bet and a stream of spin responses,
 * and checks two things. The jackpot's WinAmount follows the progressive state's pool and
 * checkpoint, and the Won event fires once the state counts as filled. The private classes replace
 * the slot id storage, the response provider and the two conditions, so the numbers depend only on
 * the states built by State.
 */
using System;
using System.Collections.Generic;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace BrivaRix.Tests.Jackpot
{
    public class JackpotDataProviderTests
    {
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 7001;
            public bool IsInSlot => true;
        }

        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous => null;
        }

        private class Always : ICondition<SpinResponse, int>
        {
            /// <summary>
            /// This accepts every response, so only Filled decides when the jackpot is won.
            /// </summary>
            public bool IsSatisfied(SpinResponse response, int id) => true;
        }

        private class Filled : ICondition<ProgressiveState>
        {
            /// <summary>
            /// The state is filled when progress reaches the size; with size 10, progress 10
            /// satisfies it and progress 9 does not.
            /// </summary>
            public bool IsSatisfied(ProgressiveState state) => state.currentProgress >= state.progressiveSize;
        }

        /// <summary>
        /// One progressive with id 1, size 10 and a single checkpoint whose multiplier value is the
        /// string "2"; only the pool and the progress change between calls.
        /// </summary>
        private static SpinResponse State(int pool, int progress) => new SpinResponse
        {
            ProgressiveStates = new List<ProgressiveState>
            {
                new ProgressiveState
                {
                    id = 1, coinsPrizePool = pool, currentProgress = progress, progressiveSize = 10,
                    checkpoints = new List<ProgressiveCheckpoint> {new ProgressiveCheckpoint {winType = "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE", value = "2"}}
                }
            }
        };

        [Fact]
        public void TheJackpotFollowsItsProgressiveStateAndIsWonWhenTheStateIsFilled()
        {
            var bet = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentCoins = 1_000_000, CurrentLevel = 1 }, new EventAggregator());
            // A single bet feature of value 100 for level 1, which matches CurrentLevel in the
            // session above.
            bet.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> {new GameFeatureModel {Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet}}
            });
            var responses = new Responses();
            var item = new JackpotItem(1, NamedJackpot.Grand);
            // The win type passed here is the same one the checkpoint uses.
            var provider = new ProgressiveStateJackpotDataProvider(item, new EventAggregator(), responses, State(1000, 0), bet,
                new Always(), new Filled(), "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE");
            var won = 0;
            item.Won += _ => won++;

            provider.Initialize();
            // The expected figure is the checkpoint value 2, times 2000 (the bet feature's 100 ×
            // the 20 lines), plus the pool of 1000.
            Assert.Equal(2 * 2000 + 1000, item.WinAmount);

            responses.Current = State(1500, 10);
            // At progress 10 of 10, Filled is satisfied, so this update should raise Won once and
            // take the new pool of 1500 into the amount.
            provider.Update();
            Assert.Equal(2 * 2000 + 1500, item.WinAmount);
            Assert.Equal(1, won);
        }
    }
}
