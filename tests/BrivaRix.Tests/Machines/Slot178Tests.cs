/*
 * Covers two Slot178 checks. The app's container, set up through ReelsGameFactoryTests.InTheApp
 * with six identical engine entries, must make a MultiEngineSlotGame for game 178.
 * Slot178JackpotComponent, reached by reflection, must turn a DENOMINATION_PAYTABLE feature into
 * progressive states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Slots.Common.API.Model.Machine;
using Slots.Common.Slot;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using BrivaRix.Tests.Host;
using BrivaRix.Tests.Zalvetia;

namespace BrivaRix.Tests.Machines
{
    /// <summary>
    /// Shares the AppContainerTests collection, so xUnit runs it in sequence with those tests, not
    /// in parallel.
    /// </summary>
    [Collection(nameof(AppContainerTests))]
    public class Slot178Tests
    {
        [Fact]
        public void Slot178IsMadeOnItsSixEnginesInTheAppsContainer()
        {
            // One engine entry with anticipation icons { 1 }; it is repeated six times into
            // gameConfigs.
            const string engine = "{\"anticipationConfig\":{\"anticipationIcons\":[1]}}";
            ReelsGameFactoryTests.InTheApp(178, $"{{\"gameConfigs\":[{string.Join(",", Enumerable.Repeat(engine, 6))}]}}", (container, device) =>
            {
                // Not disposed: the sticky pots' component disposes an action launcher that only a loaded machine has.
                var factory = container.Resolve<ReelsGameFactory>();

                Assert.IsType<MultiEngineSlotGame>(factory.Create(new GameInfo(178), false, new SlotFeatures()));
            });
        }

        /// <summary>
        /// Only the jackpot pots of the denomination paytable are jackpots, the highest pot first, each worth its first
        /// prize over the lines.
        /// </summary>
        [Fact]
        public void TheJackpotsAreTheJackpotPotsOfTheDenominationPaytableHighestFirst()
        {
            var type = typeof(Slot178Builder).Assembly.GetType("TelmeRia.Slot.Slot.Slot178.Jackpot.Slot178JackpotComponent");
            var component = Activator.CreateInstance(type);
            var paytable = new List<PaytableItem>
            {
                new PaytableItem { id = 5, prizes = new List<long> { 100 } },
                new PaytableItem { id = 23, prizes = new List<long> { 500, 1 } },
                new PaytableItem { id = 27, prizes = new List<long> { 2500 } },
            };
            var response = new SpinResponse
            {
                LinesCount = 25,
                Features = new List<FeatureMessage> { new FeatureMessage { TriggerType = "DENOMINATION_PAYTABLE", Values = new List<object> { paytable } } },
            };

            var states = (List<ProgressiveState>) type.GetMethod("GetProgressiveStates", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(component, new object[] { response });

            // Ids 23 and 27 are kept and 5 is not. 27's first prize of 2500 over 25 lines is 100,
            // coming first as id 0. 23's 500 over 25 is 20, coming next as id 1, and 23's second
            // prize of 1 is not used.
            Assert.Equal(new[] { (0, "100"), (1, "20") }, states.Select(s => (s.id, s.checkpoints.Single().value)));
        }
    }
}
