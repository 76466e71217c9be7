/*
 * Checks that a switcher built on MultiModeSlotSwitcherBase turns on exactly the chosen modes.
 * Each mode owns one slot node and one reel engine. Switching to a set of modes activates those
 * engines and posts "show" to their nodes, while every other engine is deactivated and its node
 * gets "hide". Every event posted on each node is recorded, so Single() also proves that each node
 * got exactly one event.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Xunit;

namespace BrivaRix.Tests.MultiEngine
{
    public class MultiModeSlotSwitcherTests
    {
        private class ThreeModeSwitcher : MultiModeSlotSwitcherBase
        {
            private readonly IReadOnlyList<ControlNode> _slots;
            private readonly IReadOnlyList<ReelEngine> _engines;

            public ThreeModeSwitcher(IReadOnlyList<ControlNode> slots, IReadOnlyList<ReelEngine> engines)
            {
                _slots = slots;
                _engines = engines;
            }

            public override void Initialize()
            {
                for (var i = 0; i < _slots.Count; i++)
                {
                    // There is one controller per index, so mode i owns only slot i and engine i;
                    // "show" and "hide" are the event names the test expects to be posted.
                    ActivationControllers.Add(new SlotActivationController(i, new[] { _slots[i] }, new[] { _engines[i] }, "show", "hide"));
                }
            }
        }

        [Fact]
        public void SwitchingToSeveralModesShowsTheirSlotsAndTurnsTheOthersOff()
        {
            var game = new Game();
            var config = new DefaultReelsConfig(Vector2D.Zero, new Vector2D(1000, 300), new Vector2D(200, 100), 5, 3);
            var engines = Enumerable.Range(0, 3).Select(_ => new ReelEngine(game, null, null, null, config, null)).ToList();
            var slots = Enumerable.Range(0, 3).Select(_ => new ControlNode(game)).ToList();
            var posted = slots.Select(_ => new List<string>()).ToList();
            for (var i = 0; i < slots.Count; i++)
            {
                var events = posted[i];
                // Each handler captures its own node's list, so an event always lands in the list
                // of the node that posted it.
                slots[i].StateMachine.EventPosted += e => events.Add(((ParamEvent<string>) e).Param);
            }

            var switcher = new ThreeModeSwitcher(slots, engines);
            switcher.Initialize();
            switcher.Switch(new[] { 0, 2 });

            Assert.Equal(new[] { true, false, true }, engines.Select(e => e.Active));
            Assert.Equal(new[] { "show", "hide", "show" }, posted.Select(p => p.Single()));
            Assert.Equal(new[] { 0, 2 }, switcher.CurrentModes);
        }
    }
}
