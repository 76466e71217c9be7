/*
 * Checks that the multi-engine anticipator activator component creates one activator per engine
 * configuration. The first config lists three anticipation icons and the second one, giving four
 * icons across two engines, so a count of 2 rules out one activator per icon. The test builds a
 * scene with a slot_start node, two-engine slot params, a resource factory returning empty
 * containers and a multi-engine environment holding both configs. It then calls
 * SetGameEnvironment, Load and ProcessEnvironment in that order, as the component is driven in the
 * game.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using Slots.Common;
using Slots.Common.Machines;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Reels
{
    public class MultiEngineAnticipatorActivatorComponentTests
    {
        [Fact]
        public void TheActivatorsAreOnePerEngineNotOnePerAnticipationIcon()
        {
            var game = new SlotsGame();
            var scene = new ContainerNode(game);
            // The scene gets a child with the id slot_start.
            scene.AddChild(new ContainerNode(game) { Id = "slot_start" });
            var slotParams = new TwoEngineParams();
            // PostConstruction runs on the params before they go into the load context.
            slotParams.PostConstruction();
            // This config is both the base reels game's config and the first of the environment's
            // two configs.
            var anticipation = new Config(new[] { 1, 2, 3 });
            var context = new LoadContext(null, null, new BaseReelsGame(anticipation), slotParams, new ResponseWrapper(false), game,
                new Scenes(game), scene, null, null, null, null, null, null, null, new SlotStateProvider(), null,
                new CancellationTokenSource(), new EventAggregator(), null);
            // Two configs with 3 and 1 anticipation icons: one activator each gives 2, while one
            // per icon would give 4.
            var configs = new ReadOnlyCollection<IGameConfig>(new IGameConfig[] { anticipation, new Config(new[] { 4 }) });
            var environment = new MultiEngineMachineEnvironment(context, null, null, configs, null, null, null, null, null);
            var component = new MultiEngineAnticipatorActivatorComponent();

            component.SetGameEnvironment(environment);
            component.Load(context);
            component.ProcessEnvironment();

            // One activator per engine.
            Assert.Equal(2, environment.AnticipatorActivator.Count);
        }

        /// <summary>
        /// Two engines, each 2 reels by 2 lines, shown side by side as a 4 by 2 view, with no reel
        /// mapping defined.
        /// </summary>
        private class TwoEngineParams : MultiEngineSlotParams
        {
            public TwoEngineParams() : base(4, 2)
            {
            }

            protected override Size ViewReelsSize => new Size(4, 2);

            protected override void DefineSlotParams()
            {
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 2 });
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 2 });
            }

            protected override void DefineMapReels()
            {
            }
        }

        /// <summary>
        /// Typed loads return null and scene loads return a new empty container, without adding it
        /// to the parent passed in.
        /// </summary>
        private class Scenes : IResourceFactory
        {
            private readonly Game _game;

            public Scenes(Game game) => _game = game;

            public T Load<T>(string path) where T : class => null;

            /// <summary>
            /// A fresh container on every call.
            /// </summary>
            public GameComponent Load(string path, ContainerNode parent) => new ContainerNode(_game);
        }

        /// <summary>
        /// Serves as both game config and anticipation config. Only the anticipation icons are set;
        /// every other member is null or zero.
        /// </summary>
        private class Config : IGameConfig, IAnticipationConfig
        {
            public Config(int[] anticipationIcons) => AnticipationIcons = anticipationIcons;

            public IStaticConfig StaticConfig => null;
            public IAnticipationConfig AnticipationConfig => this;
            public ISpinConfig RegularSpinConfig => null;
            public ISpinConfig FreeSpinConfig => null;
            public ISpinConfig ReSpinConfig => null;
            public IReadOnlyDictionary<SlotState, string> Mapper => null;
            public IReadOnlyDictionary<string, ISpinConfig> SpinConfigs => null;
            public int AnticipatedSpinSpeed => 0;
            public int AcceleratedDuration => 0;
            public int[][] AnticipationReels => null;
            public int[] AnticipationIcons { get; }
            public int[][] AdditionalAnticipationIcons => null;
            public int[] MinIconsForWin => null;
            public int ContinueDurationAnticipating => 0;
            public int ContinueDurationNotAnticipating => 0;
        }
    }
}
