/*
 * Checks Slot218MultiEngineIconEnumeratorComponent on a two-engine machine where neither engine is
 * ever active. The component gets SetGameEnvironment, then Load, then ProcessEnvironment. After
 * that, every initial icon of the first, regular engine must be 5, from the Range(5, 5) given to
 * the component, and every initial icon of the second, respin engine must be 39. Neither the start
 * response's initial reels 1, 2, 3, 4 nor the config's spined reels 1, 1 show up.
 * RegularAndRespinParams splits a four-reel, one-line view into two two-reel engines, and Config
 * is one object serving as every spin config.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Monosyne;
using ReelsEngine;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot218IconEnumeratorTests
    {
        [Fact]
        public void InactiveEnginesStartOnRangeIconsOnTheRegularEngineAndOnTheEmptyIconOnTheRespinEngine()
        {
            var slotParams = new RegularAndRespinParams();
            slotParams.PostConstruction();
            // Creates the enumerators that both the component and the asserts use, read back by
            // index 0 and 1, one per engine.
            slotParams.CreateIconEnumerator();
            var responses = new ResponseWrapper(false)
            {
                REStartGameResponse = new StartGameResponse
                {
                    InitialReels = new List<List<int>> { new List<int> { 1, 2, 3, 4 } },
                    SpinResponse = new SpinResponse(),
                },
            };
            var context = new LoadContext(null, null, new BaseReelsGame(null), slotParams, responses, new SlotsGame(), null, null, null,
                null, null, null, null, null, null, new SlotStateProvider(), null, new CancellationTokenSource(), new EventAggregator(), null);
            // Two configs, matching the two entries in Params and ReelMappings.
            var configs = new ReadOnlyCollection<IGameConfig>(new IGameConfig[] { new Config(), new Config() });
            var environment = new MultiEngineMachineEnvironment(context, null, null, configs, null, null, null, null, null);
            var component = new Slot218MultiEngineIconEnumeratorComponent(new global::TelmeRia.Range(5, 5), 39);

            component.SetGameEnvironment(environment);
            component.Load(context);
            component.ProcessEnvironment();

            IIconEnumerator regular = slotParams.MultiIconEnumerators[0], respin = slotParams.MultiIconEnumerators[1];
            Assert.Equal(new[] { 5, 5 }, new[] { regular.GetInitial(0, 0), regular.GetInitial(1, 0) });
            Assert.Equal(new[] { 39, 39 }, new[] { respin.GetInitial(0, 0), respin.GetInitial(1, 0) });
        }

        private class RegularAndRespinParams : MultiEngineSlotParams
        {
            /// <summary>
            /// ViewReelsSize below is also 4 by 1, the same numbers passed to the base constructor.
            /// </summary>
            public RegularAndRespinParams() : base(4, 1)
            {
            }

            protected override Size ViewReelsSize => new Size(4, 1);

            protected override void DefineSlotParams()
            {
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 1 });
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 1 });
            }

            protected override void DefineMapReels()
            {
                ReelMappings.Add(Inactive(0));
                ReelMappings.Add(Inactive(2));
            }

            /// <summary>
            /// Each mapping covers two reels from firstReel in the 4-by-1 view and uses
            /// WinLinesMapping.Wrong. Its detector returns false for any view, so the engine is
            /// never active.
            /// </summary>
            private static MultiEngineReelMapping Inactive(int firstReel) =>
                new MultiEngineReelMapping(new Rectangle(firstReel, 0, 2, 1), new Size(4, 1), WinLinesMapping.Wrong,
                    new FuncActivityEngineDetector((view, current, previous) => false));
        }

        /// <summary>
        /// Implements both IGameConfig and ISpinConfig so every spin config property can return
        /// this same object; only SpinedReels carries data, and the rest are null or zero.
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
            public int[][] SpinedReels => new[] { new[] { 1, 1 } };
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
