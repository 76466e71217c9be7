/*
 * Checks CustomExtraWinComponent against win types parsed into a ResponseWrapper while mega wins
 * are enabled in SlotFeatures. A BIGWIN response leaves the awaiter complete at once and never
 * attaches the big scene. A MEGA_WIN response attaches the mega scene to the slot scene and posts
 * its animation event to that scene. It raises popup opened and closed events through the
 * EventAggregator and holds the awaiter until the animation and the stay time have passed on the
 * game's ticks. Scenes resolves scene paths to the nodes the test holds, and Popups records the
 * popup events in order.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext, MachineEnvironment and Awaiter are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.SlotComponents
{
    public class CustomExtraWinComponentTests
    {
        /// <summary>
        /// Load&lt;T&gt; looks the path up in ByPath and casts the node. A path not in the
        /// dictionary throws KeyNotFoundException. The overload taking a parent always returns
        /// null.
        /// </summary>
        private class Scenes : IResourceFactory
        {
            public readonly Dictionary<string, ControlNode> ByPath = new Dictionary<string, ControlNode>();

            public T Load<T>(string path) where T : class => ByPath[path] as T;

            public GameComponent Load(string path, ContainerNode parent) => null;
        }

        /// <summary>
        /// Records "opened" and "closed" in the order the aggregator delivers them, so the final
        /// assertion also checks their order.
        /// </summary>
        private class Popups : IListener<SlotEvents.PopupIsOpened>, IListener<SlotEvents.PopupIsClosed>
        {
            public readonly List<string> Seen = new List<string>();
            public void Handle(SlotEvents.PopupIsOpened message) => Seen.Add("opened");
            public void Handle(SlotEvents.PopupIsClosed message) => Seen.Add("closed");
        }

        [Fact]
        public void AMegaWinPlaysTheMegaSceneAndHoldsTheSpinWhileABigWinTheMachineHasOffShowsNothing()
        {
            var game = new SlotsGame();
            var slotScene = new ContainerNode(game);
            var big = new ControlNode(game);
            var mega = new ControlNode(game);
            var posted = new List<string>();
            // Each event posted to the mega node's state machine is cast to ParamEvent<string> and
            // its parameter is kept. An event of any other type would make this handler throw
            // InvalidCastException.
            mega.StateMachine.EventPosted += e => posted.Add(((Monosyne.Events.ParamEvent<string>)e).Param);
            var scenes = new Scenes { ByPath = { ["big"] = big, ["mega"] = mega } };
            var events = new EventAggregator();
            var popups = new Popups();
            events.AddListener(popups);
            var wrapper = new ResponseWrapper(false);
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), wrapper, game, scenes,
                slotScene, null, null, null, null, null, new SlotFeatures { IsMegaWinEnabled = true }, null, null, null,
                new CancellationTokenSource(), events, null);
            // "big" and "mega" must match the ByPath keys. "anim" is the one event the mega scene
            // is expected to receive.
            var component = new CustomExtraWinComponent("big", "show", "mega", "anim", 0.1f);
            component.SetGameEnvironment(new MachineEnvironment(context, null, null, null, null, null, null, null));
            component.Load(context);

            wrapper.ParseResponse(new SpinGameResponse { winType = "BIGWIN", spinResult = new SpinResult() }, new SpinResponse());
            // The test holds its own reference around Run. After its Release, IsCompleted tells
            // whether Run left the spin held.
            var bigAwaiter = new Awaiter<bool>();
            bigAwaiter.AddRef();
            component.Run(bigAwaiter);
            bigAwaiter.Release();
            Assert.True(bigAwaiter.Task.IsCompleted);
            Assert.Null(big.Parent);

            wrapper.ParseResponse(new SpinGameResponse { winType = "MEGA_WIN", spinResult = new SpinResult() }, new SpinResponse());
            var awaiter = new Awaiter<bool>();
            awaiter.AddRef();
            component.Run(awaiter);
            awaiter.Release();
            Assert.False(awaiter.Task.IsCompleted);
            Assert.Same(slotScene, mega.Parent);

            // The animation, then the 100 ms the scene stays, over the frames.
            for (var frame = 0; frame < 50 && !awaiter.Task.IsCompleted; frame++)
            {
                // The loop runs at most 50 frames of 20 ms, one second of game time. It stops as
                // soon as the awaiter completes, so the result does not depend on an exact frame
                // count.
                game.Tick(System.TimeSpan.FromMilliseconds(20));
            }

            Assert.True(awaiter.Task.IsCompleted);
            Assert.Equal(new[] { "anim" }, posted);
            Assert.Equal(new[] { "opened", "closed" }, popups.Seen);
            // Once the awaiter completes, the mega scene has been detached again.
            Assert.Null(mega.Parent);
        }
    }
}
