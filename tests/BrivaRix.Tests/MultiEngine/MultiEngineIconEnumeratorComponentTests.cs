/*
 * Checks that MultiEngineIconEnumeratorComponent gives each engine of a split field its starting
 * icons: an active engine reads its part of the start reels from the start-game reply, and an
 * inactive one reads icons from its own spin reels. TwoEngineParams splits a 4 by 2 field into two
 * 2 by 2 engines with fixed activity, Config serves each engine's reels, and the component is
 * given the environment, loaded and run before the enumerators are read.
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
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.MultiEngine
{
    public class MultiEngineIconEnumeratorComponentTests
    {
        [Fact]
        public void AnActiveEngineStartsOnItsPartOfTheStartReelsAndAnInactiveOneOnIconsOfItsOwnReels()
        {
            var slotParams = new TwoEngineParams();
            slotParams.PostConstruction();
            slotParams.CreateIconEnumerator();
            var responses = new ResponseWrapper(false)
            {
                REStartGameResponse = new StartGameResponse
                {
                    // Line by line: 2 lines of the field's 4 reels.
                    InitialReels = new List<List<int>> { new List<int> { 1, 2, 3, 4 }, new List<int> { 5, 6, 7, 8 } },
                    SpinResponse = new SpinResponse(),
                },
            };
            var context = new LoadContext(null, null, new BaseReelsGame(null), slotParams, responses, new SlotsGame(), null, null, null,
                null, null, null, null, null, null, new SlotStateProvider(), null, new CancellationTokenSource(), new EventAggregator(), null);
            var configs = new ReadOnlyCollection<IGameConfig>(new IGameConfig[]
            {
                new Config(new[] { new[] { 0, 0 }, new[] { 0, 0 } }), new Config(new[] { new[] { 7, 7, 7 }, new[] { 8, 8, 8 } }),
            });
            var environment = new MultiEngineMachineEnvironment(context, null, null, configs, null, null, null, null, null);
            var component = new MultiEngineIconEnumeratorComponent();

            component.SetGameEnvironment(environment);
            component.Load(context);
            component.ProcessEnvironment();

            IIconEnumerator first = slotParams.MultiIconEnumerators[0], second = slotParams.MultiIconEnumerators[1];
            // The detectors in the reel mappings return fixed flags, so engine 0 is active and
            // engine 1 is not.
            Assert.Equal(new[] { true, false }, environment.MultiResponseHolder.IsActiveEngines);
            Assert.Equal(new[] { 1, 2, 5, 6 }, new[] { first.GetInitial(0, 0), first.GetInitial(1, 0), first.GetInitial(0, 1), first.GetInitial(1, 1) });
            // Engine 1 is inactive, so instead of 3, 4, 7, 8 from the start reels it shows its own
            // reel 0, all 7, and reel 1, all 8.
            Assert.Equal(new[] { 7, 8, 7, 8 }, new[] { second.GetInitial(0, 0), second.GetInitial(1, 0), second.GetInitial(0, 1), second.GetInitial(1, 1) });
            // GetNext(1, 2) also draws from engine 1's own reel 1, which holds only 8.
            Assert.Equal(8, second.GetNext(1, 2));
        }

        private class TwoEngineParams : MultiEngineSlotParams
        {
            public TwoEngineParams() : base(4, 2)
            {
            }

            protected override Size ViewReelsSize => new Size(4, 2);

            protected override void DefineSlotParams()
            {
                // Two engines of 2 reels by 2 lines each.
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 2 });
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 2 });
            }

            protected override void DefineMapReels()
            {
                // Engine 0 starts at reel 0 and engine 1 at reel 2 of the 4 by 2 field.
                ReelMappings.Add(Mapping(0, true));
                ReelMappings.Add(Mapping(2, false));
            }

            private static MultiEngineReelMapping Mapping(int firstReel, bool active) =>
                new MultiEngineReelMapping(new Rectangle(firstReel, 0, 2, 2), new Size(4, 2), WinLinesMapping.Wrong,
                    new FuncActivityEngineDetector((view, current, previous) => active));
        }

        /// <summary>
        /// Serves as both the game config and every spin config, so whichever spin config is read
        /// gives the same SpinedReels.
        /// </summary>
        private class Config : IGameConfig, ISpinConfig
        {
            public Config(int[][] reels) => SpinedReels = reels;

            public IStaticConfig StaticConfig => null;
            public IAnticipationConfig AnticipationConfig => null;
            public ISpinConfig RegularSpinConfig => this;
            public ISpinConfig FreeSpinConfig => this;
            public ISpinConfig ReSpinConfig => this;
            public IReadOnlyDictionary<SlotState, string> Mapper => null;
            public IReadOnlyDictionary<string, ISpinConfig> SpinConfigs => null;
            public int[] InitialIcons => null;
            public int[][] SpinedReels { get; }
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
