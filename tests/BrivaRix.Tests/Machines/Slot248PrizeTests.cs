/*
 * Builds Slot248's switcher by name on an environment whose bet manager has 20 lines and one bet
 * feature of value 5 at level 1. It passes a money prize with multiplier 2.5 to HandleWinAsync,
 * then checks the total bet and the running respin total written back into the argument array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot248PrizeTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private sealed class SlotId : ICurrentSlotIdStorage
        {
            /// <summary>
            /// Id 248, matching GameInfo(248) in the context.
            /// </summary>
            public int CurrentSlotId { get; set; } = 248;
            public bool IsInSlot => true;
        }

        /// <summary>
        /// A money prize won in respins adds its multiplier times the total bet, its fraction included, to the respin total.
        /// </summary>
        [Fact]
        public void AMoneyPrizeWithAFractionalMultiplierPaysItsWholeValue()
        {
            var events = new EventAggregator();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                new SlotsGame(), null, null, null, null, null, null, new GameInfo(248), null, null, null, null, new CancellationTokenSource(), events, null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null);
            // The session's level 1 matches the LevelId of the single bet feature given below.
            var bets = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, events);
            bets.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> { new GameFeatureModel { Id = 1, Value = 5, LevelId = 1, Type = GameFeatureType.Bet } }
            });
            environment.BetManager = bets;
            var type = typeof(SlotComponent).Assembly.GetType("TelmeRia.Slot.Slot.Slot248.Slot248Switcher");
            // Ten null constructor arguments.
            var switcher = (SlotComponent) Activator.CreateInstance(type, Any, null, new object[10], null);
            switcher.SetGameEnvironment(environment);

            // The long at index 1 starts at 0; reflection copies a by-reference argument back into
            // this array after Invoke, which is how the test reads the total afterwards.
            var args = new object[] { new WheelPrize { Type = PrizeType.Money, Value = 2.5 }, 0L, 0 };
            type.GetMethod("HandleWinAsync", Any).Invoke(switcher, args);

            // The total bet is 100, from 20 lines at bet value 5.
            Assert.Equal(100, bets.TotalFeatureValue);
            // 2.5 times 100 gives 250; the half adds 50 that a multiplier of 2 would leave out.
            Assert.Equal(250L, args[1]);
        }
    }
}
