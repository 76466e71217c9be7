/*
 * Builds slot components by name through reflection, places each on a one-engine environment in
 * the regular state, and checks a field of the last child of the stop action the component builds.
 * StopActionOf wires a game, a sound container holding an anticipationStart player, a LoadContext,
 * an initialized GameStateMachine and a MultiEngineMachineEnvironment. It then calls
 * SetGameEnvironment, InitializeStateMachine and Initialize in that order before invoking
 * CreateSlotStopAction. FieldOf reads a named field of the returned action, searching up its base
 * types. NoRequests and OneEngineParams supply the state machine's requester and the slot params
 * the context needs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    /// <summary>
    /// The reel stops that a machine's spin animations build, on one engine in the regular state.
    /// </summary>
    public class MachineStopActionTests
    {
        /// <summary>
        /// Public and non-public instance members together, so every lookup by name finds the
        /// member whatever its visibility.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void Slot213sRegularSpinStopsOnTheRegularSpinConfig()
        {
            // A fresh config; the test passes only when the stop holds this very RegularSpinConfig
            // instance, since Assert.Same compares references.
            var config = new ReelsEngineConfig();

            var stop = StopActionOf("TelmeRia.Slot.Slot.Slot213.Components.Slot213RegularSpinAnimationComponent", config);

            Assert.Same(config.RegularSpinConfig, FieldOf(stop, "SpinConfig"));
        }

        [Fact]
        public void Slot242sScatterSpinStopPlaysTheAnticipationStartSound()
        {
            var config = new ReelsEngineConfig();
            // The regular state maps to the key "regular", and that key maps to the config's own
            // RegularSpinConfig, so a lookup by state reaches the same object as the plain field.
            config.Mapper[SlotState.Regular] = "regular";
            config.SpinConfigs["regular"] = config.RegularSpinConfig;

            var stop = StopActionOf("TelmeRia.Slot.Slot.Slot242.Animations.Slot242ScatterAnimationComponent", config);

            Assert.NotNull(FieldOf(stop, "_startAnticipationSound"));
        }

        [Fact]
        public void Slot189sScatterSpinStopPlaysTheAnticipationStartSound()
        {
            var config = new ReelsEngineConfig();
            config.Mapper[SlotState.Regular] = "regular";
            config.SpinConfigs["regular"] = config.RegularSpinConfig;

            // The extra 0 goes after the landing-animator list as a further constructor argument
            // of this component.
            var stop = StopActionOf("TelmeRia.Slot.Slot.Slot189.Animations.Slot189ScatterAnimationComponent", config, 0);

            Assert.NotNull(FieldOf(stop, "_startAnticipationSound"));
        }

        /// <summary>
        /// The component, loaded on one engine with its scenes and state machine, builds its stop; this is the engine's own.
        /// </summary>
        private static AbstractIntervalAction StopActionOf(string componentType, IGameConfig config, params object[] args)
        {
            var game = new SlotsGame();
            var sounds = new ContainerNode(game);
            // A player with Id anticipationStart sits in the container passed to the LoadContext;
            // the two scatter tests expect _startAnticipationSound to be set.
            sounds.AddChild(new SoundPlayerNode(game) { Id = "anticipationStart" });
            var slotParams = new OneEngineParams();
            // PostConstruction runs before the params are used, so DefineSlotParams and
            // DefineMapReels of OneEngineParams below have run.
            slotParams.PostConstruction();
            var slotState = new SlotStateProvider();
            var context = new LoadContext(null, null, new BaseReelsGame(config), slotParams, new ResponseWrapper(false), game, null,
                new ContainerNode(game), null, null, null, null, null, null, sounds, slotState, null, new CancellationTokenSource(), new EventAggregator(), null);
            // The state machine is initialized and given to the state provider before the
            // environment and component are built, so it is ready when they reach it.
            var stateMachine = new GameStateMachine<SpinResponse>(game.FramePulse, new NoRequests());
            stateMachine.Initialize();
            slotState.SetStateMachine(stateMachine);
            var environment = new MultiEngineMachineEnvironment(context, null, null, new ReadOnlyCollection<IGameConfig>(new[] { config }),
                null, null, null, null, null)
            {
                // One engine slot holding null and one null anticipation activator give the
                // environment the shape of a single engine, with no real reel engine.
                MultiReelEngines = new MultiReelEngines(new ReelEngine[] { null }),
                AnticipatorActivator = new List<IReelAnimationActivator> { null },
                AbstractGameStateMachine = stateMachine,
            };
            // The constructor gets a new empty landing-animator list first and then the extra args
            // in order, so those args must fit the constructor's remaining parameters.
            var component = (SlotComponent) Activator.CreateInstance(typeof(SlotsGame).Assembly.GetType(componentType), Any, null,
                new object[] { new List<ILandingAnimator>() }.Concat(args).ToArray(), null);
            // Environment first, then the state machine, then Initialize, the same order in which
            // each test's component is prepared.
            component.SetGameEnvironment(environment);
            component.InitializeStateMachine();
            component.Initialize();

            // The method is looked up with exactly one SpinResponse parameter, and its result is
            // cast to ParallelInterval, so a stop of any other type fails the cast.
            var stop = (ParallelInterval) component.GetType().GetMethod("CreateSlotStopAction", Any, new[] { typeof(SpinResponse) })
                .Invoke(component, new object[] { new SpinResponse() });
            // Of the parallel stop's children, only the last is returned for the tests to inspect.
            return stop.ChildActions.Last();
        }

        private static object FieldOf(object action, string name)
        {
            // GetField does not return private fields declared on base types, so the loop asks
            // each type in the chain in turn until one declares the name.
            for (var type = action.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Any);
                if (field != null) return field.GetValue(action);
            }
            // Reached only when no type in the chain declares the field; the exception names the
            // runtime type and the field.
            throw new MissingFieldException(action.GetType().Name, name);
        }

        private class NoRequests : ISpinRequestor<SpinResponse>
        {
            /// <summary>
            /// Any spin request throws, so code that tries to spin during these tests fails instead
            /// of waiting for a response.
            /// </summary>
            public Task<SpinResponse> DoRequest() => throw new InvalidOperationException("no spin in this test");
        }

        private class OneEngineParams : MultiEngineSlotParams
        {
            /// <summary>
            /// The base arguments and ViewReelsSize both use 2 by 2, and the single slot params
            /// entry has 2 reels and 2 lines.
            /// </summary>
            public OneEngineParams() : base(2, 2)
            {
            }

            protected override Size ViewReelsSize => new Size(2, 2);

            protected override void DefineSlotParams()
            {
                Params.Add(new DefaultGraphicsSlotParams { ReelCount = 2, LineCount = 2 });
            }

            /// <summary>
            /// No reel mapping is defined.
            /// </summary>
            protected override void DefineMapReels()
            {
            }
        }
    }
}
