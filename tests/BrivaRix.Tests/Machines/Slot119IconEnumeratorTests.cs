/*
 * Loads Slot119's icon enumerator component into a free spins start with game zone 3 active, and
 * checks the starting icons of a regular engine and a free spins engine. The params and component
 * types are reached by their full names and non-public constructors through reflection, so
 * renaming either type breaks the test at run time rather than at compile time. Setup order
 * matters: the params build their enumerators before the component loads, and the environment is
 * set before Load and ProcessEnvironment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot119IconEnumeratorTests
    {
        [Fact]
        public void LoadedInFreeSpinsTheFreeEnginesShowTheZonesWildReelsOnTheRight()
        {
            var assembly = typeof(Slot119Helper).Assembly;
            // The true argument allows a non-public parameterless constructor.
            var slotParams = (MultiEngineSlotParams) Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot119.Slot119SlotParams"), true);
            slotParams.PostConstruction();
            // The enumerators must exist before the component runs, since the asserts read
            // MultiIconEnumerators afterwards.
            slotParams.CreateIconEnumerator();
            // Five free spins remaining makes the start a free spins start; zone 3 is the only
            // active zone.
            var start = new SpinResponse { FreeSpins = new FreeSpin { Count = 5 }, ActiveGameZones = new List<int> { 3 } };
            var responses = new ResponseWrapper(false)
            {
                REStartGameResponse = new StartGameResponse
                {
                    InitialReels = Enumerable.Range(0, 6).Select(l => Enumerable.Repeat(3, 10).ToList()).ToList(),
                    SpinResponse = start,
                },
            };
            var context = new LoadContext(null, null, new BaseReelsGame(null), slotParams, responses, new SlotsGame(), null, null, null,
                null, null, null, null, null, null, new SlotStateProvider(), null, new CancellationTokenSource(), new EventAggregator(), null);
            // Five engines, each given the same kind of Config that answers every spin mode with
            // itself.
            var configs = new ReadOnlyCollection<IGameConfig>(Enumerable.Range(0, 5).Select(i => (IGameConfig) new Config()).ToArray());
            var environment = new MultiEngineMachineEnvironment(context, null, null, configs, null, null, null, null, null);
            var component = (MultiEngineIconEnumeratorComponent) Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot119.Slot119IconEnumeratorComponent"),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null,
                new object[] { Slot119Helper.RegularSpinFakeIcons, Slot119Helper.FreeSpinsFakeIcons, 16 }, null);

            component.SetGameEnvironment(environment);
            component.Load(context);
            component.ProcessEnvironment();

            var regular = slotParams.MultiIconEnumerators[0];
            // Engine 0 is read as the regular engine and engine 4 as the free spins engine.
            var free = slotParams.MultiIconEnumerators[4];
            Assert.All(Enumerable.Range(0, 5), reel => Assert.Contains(regular.GetInitial(reel, 0), Slot119Helper.RegularSpinFakeIcons));
            // Row 1 of reels 3 and 4 of the free engine is expected to show 16.
            Assert.Equal(new[] { 16, 16 }, new[] { free.GetInitial(3, 1), free.GetInitial(4, 1) });
            // Reels 0 to 2 of the free engine keep icons from the free spins fake set on row 1.
            Assert.All(Enumerable.Range(0, 3), reel => Assert.Contains(free.GetInitial(reel, 1), Slot119Helper.FreeSpinsFakeIcons));
        }

        /// <summary>
        /// A spin config that returns null or zero for almost everything; only SpinedReels, a
        /// single strip of five 3s, carries data.
        /// </summary>
        private class Config : IGameConfig, ISpinConfig
        {
            public IStaticConfig StaticConfig => null;
            public IAnticipationConfig AnticipationConfig => null;
            public ISpinConfig RegularSpinConfig => this;
            public ISpinConfig FreeSpinConfig => this;
            public ISpinConfig ReSpinConfig => this;
            public IReadOnlyDictionary<SlotState, string> Mapper => null;
            public IReadOnlyDictionary<string, ISpinConfig> SpinConfigs => null;
            public int[] InitialIcons => null;
            public int[][] SpinedReels => new[] { new[] { 3, 3, 3, 3, 3 } };
            public int SpinSpeed => 0;
            public bool UseAnticipation => false;
            public int[] Directions => null;
            public int AccelerationDuration => 0;
            public int SpinStartDelay => 0;
            public int SpinStopDelay => 0;
            public int ContinueDuration => 0;
            public int NoWinDelay => 0;
            public float BlinkDuration => 0;
            public int BlinkIterations => 0;
            public int[] SymbolReels => null;
            public float ScaleEffectDelta => 0;
            public float ScaleEffectFreezeCoef => 0;
        }
    }
}
