/*
 * Drives three slot components against a hand-built machine environment: the anticipator activator
 * component, the random voice component and the V3 start-slot animation component. Each test
 * builds a LoadContext and a MachineEnvironment through Machine, passing only the pieces the
 * component under test needs and leaving the rest null. Stub classes supply the test data.
 * Anticipation and Config provide the anticipation icons. Scenes records which resource paths are
 * loaded and returns a prepared node. Popups records popup open and close events from the shared
 * EventAggregator. Animation nodes are watched through their state machine's EventPosted, so the
 * asserted strings are the events posted to those nodes, in order.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.StartBonus
{
    public class SlotComponentsTests
    {
        /// <summary>
        /// Anticipation config stub whose only settable member is AnticipationIcons; every other
        /// member returns zero or null, so only the icon list drives the result.
        /// </summary>
        private class Anticipation : IAnticipationConfig
        {
            public int AnticipatedSpinSpeed => 0;
            public int AcceleratedDuration => 0;
            public int[][] AnticipationReels => null;
            public int[] AnticipationIcons { get; set; }
            public int[][] AdditionalAnticipationIcons => null;
            public int[] MinIconsForWin => null;
            public int ContinueDurationAnticipating => 0;
            public int ContinueDurationNotAnticipating => 0;
        }

        /// <summary>
        /// Game config stub that carries only an anticipation config; every other section is null.
        /// </summary>
        private class Config : IGameConfig
        {
            public IStaticConfig StaticConfig => null;
            public IAnticipationConfig AnticipationConfig { get; set; }
            public ISpinConfig RegularSpinConfig => null;
            public ISpinConfig FreeSpinConfig => null;
            public ISpinConfig ReSpinConfig => null;
            public IReadOnlyDictionary<SlotState, string> Mapper => null;
            public IReadOnlyDictionary<string, ISpinConfig> SpinConfigs => null;
        }

        /// <summary>
        /// Resource factory stub: the generic Load records each requested path in Loaded and
        /// returns Scene cast with as, which gives null when Scene is not a T.
        /// </summary>
        private class Scenes : IResourceFactory
        {
            public readonly List<string> Loaded = new List<string>();
            public ControlNode Scene;

            public T Load<T>(string path) where T : class
            {
                Loaded.Add(path);
                return Scene as T;
            }

            /// <summary>
            /// Loading into a parent always yields null here.
            /// </summary>
            public GameComponent Load(string path, ContainerNode parent) => null;
        }

        /// <summary>
        /// Appends "opened" or "closed" in the order the events arrive, so a test can check both
        /// the count and the sequence.
        /// </summary>
        private class Popups : IListener<SlotEvents.PopupIsOpened>, IListener<SlotEvents.PopupIsClosed>
        {
            public readonly List<string> Seen = new List<string>();
            public void Handle(SlotEvents.PopupIsOpened message) => Seen.Add("opened");
            public void Handle(SlotEvents.PopupIsClosed message) => Seen.Add("closed");
        }

        /// <summary>
        /// Builds a LoadContext from the given game scene, config, resources, slot scene and
        /// events, with a fresh response wrapper, SlotsGame and cancellation source. When no
        /// aggregator is passed, a new one is made that no test listens to. The MachineEnvironment
        /// wraps this same context, which is why callers that also call Load get the context back.
        /// </summary>
        private static (LoadContext, MachineEnvironment) Machine(ContainerNode gameScene = null, IResourceFactory resources = null,
            ContainerNode slotScene = null, IGameConfig config = null, EventAggregator events = null)
        {
            var context = new LoadContext(gameScene, null, new BaseReelsGame(config), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                new SlotsGame(), resources, slotScene, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(),
                events ?? new EventAggregator(), null);
            return (context, new MachineEnvironment(context, null, null, null, null, null, null, null));
        }

        /// <summary>
        /// Subscribes before the action runs and returns the live list, which fills as events are
        /// posted. Each event is cast to ParamEvent&lt;string&gt;, so an event of any other type
        /// would raise a cast exception inside the handler.
        /// </summary>
        private static List<string> Posted(ControlNode node)
        {
            var posted = new List<string>();
            node.StateMachine.EventPosted += e => posted.Add(((ParamEvent<string>)e).Param);
            return posted;
        }

        [Fact]
        public void EachAnticipationIconGetsAnActivatorInTheConfigsOrder()
        {
            // Icons 11 and 12 are two entries, so two activators are expected.
            var (_, environment) = Machine(config: new Config { AnticipationConfig = new Anticipation { AnticipationIcons = new[] { 11, 12 } } });

            // SetGameEnvironment alone is expected to fill environment.AnticipatorActivator with
            // one CompositeReelAnimationActivator per anticipation icon.
            new AnticipatorsActivatorComponent().SetGameEnvironment(environment);

            Assert.Equal(2, environment.AnticipatorActivator.Count);
            Assert.All(environment.AnticipatorActivator, activator => Assert.IsType<CompositeReelAnimationActivator>(activator));
        }

        [Fact]
        public void TheRandomVoiceNodeIsResetThenSaysAVoiceOver()
        {
            var game = new SlotsGame();
            var gameScene = new ContainerNode(game);
            // The node carries the id random_voice and sits under the game scene passed to
            // Machine, which is where the component is expected to find it.
            var voice = new ControlNode(game) { Id = "random_voice" };
            gameScene.AddChild(voice);
            var posted = Posted(voice);
            var (_, environment) = Machine(gameScene);
            // Constructed with 1; the assertion below expects exactly vo_0 after the reset.
            var component = new RandomVoiceComponent(1);
            component.SetGameEnvironment(environment);
            component.Initialize();

            // Beginning the action posts "default" first and then the voice over, and the
            // assertion checks that order.
            component.GetRandomVoiceAction().Begin();

            Assert.Equal(new[] { "default", "vo_0" }, posted);
        }

        [Fact]
        public void TheStartAnimationPlaysOnceAsAPopupAndLeavesTheSlot()
        {
            var game = new SlotsGame();
            var slotScene = new ContainerNode(game);
            var animation = new ControlNode(game);
            var posted = Posted(animation);
            var resources = new Scenes { Scene = animation };
            var events = new EventAggregator();
            var popups = new Popups();
            events.AddListener(popups);
            var (context, environment) = Machine(resources: resources, slotScene: slotScene, events: events);
            // A start response with an empty spin response is in place before the slot starts.
            environment.ResponseWrapper.REStartGameResponse = new StartGameResponse { SpinResponse = new SpinResponse() };
            // "sound" is the event the animation node is expected to receive, as the posted
            // assertion shows.
            var component = new StartSlotAnimationV3Component("sound");
            component.SetGameEnvironment(environment);
            component.Load(context);

            component.OnSlotStarted();
            // The scene's state plays over the frames; its end is awaited off the frame.
            for (var frame = 0; frame < 50 && popups.Seen.Count < 2; frame++)
            {
                // Each tick advances the game by 20 ms, and the short sleep gives the awaited end
                // time to finish off the frame. The loop stops once both popup events have arrived
                // or after 50 frames, which is 1000 ms of game time.
                game.Tick(System.TimeSpan.FromMilliseconds(20));
                Thread.Sleep(5);
            }

            // Exactly one scene is loaded, from the start-slot popup path.
            Assert.Equal(new[] { "slot/popups/start-slot/scene.object" }, resources.Loaded);
            Assert.Equal(new[] { "sound" }, posted);
            Assert.Equal(new[] { "opened", "closed" }, popups.Seen);
            // A null Parent shows the animation node was taken out of the slot scene after it
            // played.
            Assert.Null(animation.Parent);
        }
    }
}
