/*
 * Prices two jackpots from paytable prizes against a static lines bet manager with bets of 100 and
 * 300 over 20 lines, then raises the bet and checks that both jackpots follow it. The base
 * provider prices against the total bet. The subclass overrides GetBet to use the bet of one line.
 */
using System;
using System.Collections.Generic;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Slot.Events.BetEvents;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace BrivaRix.Tests.Slot
{
    public class PaytableJackpotTests
    {
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 7002;
            public bool IsInSlot => true;
        }

        /// <summary>
        /// A machine that prices its jackpot at the bet of one line, as Slot278 does with its condition off.
        /// </summary>
        private class LineBetJackpot : PaytableJackpotDataProvider
        {
            public LineBetJackpot(IJackpotItem item, IEventAggregator events, PayTableItem payTableItem, GameFeatureManager bet)
                : base(item, events, payTableItem, bet)
            {
            }

            protected override double GetBet() => BetManager.FeatureValue;
        }

        [Fact]
        public void TheJackpotPaysItsFirstPaytablePrizeTimesTheBetAndFollowsTheBetThatGetBetGives()
        {
            // CurrentLevel 1 matches the LevelId of both bet features.
            var bet = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, new EventAggregator());
            bet.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel>
                {
                    new GameFeatureModel { Id = 1, Value = 100, LevelId = 1, Type = GameFeatureType.Bet },
                    new GameFeatureModel { Id = 2, Value = 300, LevelId = 1, Type = GameFeatureType.Bet }
                }
            });
            var events = new EventAggregator();
            var total = new JackpotItem(1, NamedJackpot.Grand);
            var line = new JackpotItem(2, NamedJackpot.Major);
            // Initialize sets the win amounts from the current bet at once, before any bet event
            // arrives.
            new PaytableJackpotDataProvider(total, events, new PayTableItem(1, null, new List<int> { 50, 10 }), bet).Initialize();
            new LineBetJackpot(line, events, new PayTableItem(2, null, new List<int> { 50 }), bet).Initialize();

            // First prize 50 × total bet, where the total bet is 100 × 20 = 2,000.
            Assert.Equal(50 * 2000, total.WinAmount);
            // First prize 50 × the line bet of 100.
            Assert.Equal(50 * 100, line.WinAmount);

            bet.IncreaseFeature();
            // The bet manager publishes on its own aggregator, not the one the providers listen
            // on, so the change is sent to them by hand. The bet is now 300 and the total 6,000.
            events.SendMessage(new BetChanged(bet.FeatureValue, bet.TotalFeatureValue));

            Assert.Equal(50 * 6000, total.WinAmount);
            Assert.Equal(50 * 300, line.WinAmount);
        }
    }
}
