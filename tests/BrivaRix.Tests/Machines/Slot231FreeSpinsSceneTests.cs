/*
 * Builds the smallest load context and node tree the free spins scene switcher is run with, then
 * feeds it a recovery. The test reads which feature signs the switcher turned on or off. Each sign
 * node's state machine records the last string event posted to it.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Slot.Slot231;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot231FreeSpinsSceneTests
    {
        [Fact]
        public void ARecoveredWheelModeLightsTheSignsOfItsFeaturesOnly()
        {
            var game = new SlotsGame();
            var scene = new ControlNode(game) { Id = "slot", Blank = true };
            // The slot scene node is passed in here, and the feature panel and its signs are added
            // under it below. The other context parts are defaults or null.
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                game, null, scene, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var panel = new ControlNode(game) { Id = "feature_panel" };
            scene.AddChild(panel);
            var posted = new Dictionary<string, string>();
            foreach (var sign in new[] { "fs_multi", "fs_tall", "fs_random" })
            {
                var node = new ControlNode(game) { Id = sign };
                panel.AddChild(node);
                // Keeps only the latest parameter for each sign. The cast assumes every posted
                // event is a ParamEvent<string>.
                node.StateMachine.EventPosted += e => posted[sign] = ((ParamEvent<string>)e).Param;
            }
            var component = new Slot231FreeSpinsSceneSwitcherComponent();
            component.SetGameEnvironment(new MachineEnvironment(context, null, null, null, null, null, null, null));
            component.Initialize();

            // Mode 5 is the wheel's multiplier and random wilds pair, without tall wilds.
            component.Handle(new Recovery(3, 10, 0, 5, 1));

            // Each sign must have received an event. If one has not, the dictionary lookup throws
            // before the assert runs.
            Assert.Equal("on", posted["fs_multi"]);
            Assert.Equal("off", posted["fs_tall"]);
            Assert.Equal("on", posted["fs_random"]);
        }
    }
}
