/*
 * Creates a puzzle progress panel by name on a blank scene and calls Initialize with an active
 * progressive at 3 of 10 with no checkpoints. It then expects "3/10" in the value_txt text of the
 * progress_map control found in the scene.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.PuzzleFeature
{
    public class PuzzleProgressPanelTests
    {
        [Fact]
        public void AProgressiveWithoutCheckpointsShowsItsProgressOutOfTheWholeLap()
        {
            var game = new SlotsGame();
            // The blank scene is given to the LoadContext, and after Initialize the panel's nodes
            // are looked up in it.
            var scene = new ContainerNode(game) { Blank = true };
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                game, null, scene, null, null, null, null, null, null, null, null, null,
                new CancellationTokenSource(), new EventAggregator(), null);
            // Besides the context, the only service given to the environment is a UI control
            // factory on the same game.
            var environment = new MachineEnvironment(context, null, null, null, null, null, new SlotUiControlFactory(game), null);
            var assembly = typeof(PuzzleProgressCalculator).Assembly;
            // The view is created with its parameterless constructor and passed to the panel as
            // its first argument.
            var view = Activator.CreateInstance(assembly.GetType("TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel.PuzzleProgressPanelView"));
            var panelType = assembly.GetType("TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel.PuzzleProgressPanel");
            var panel = Activator.CreateInstance(panelType, view, null, new List<int>(), 0, 2);

            // With an empty checkpoints list, the total shown after the slash is progressiveSize,
            // 10.
            panelType.GetMethod("Initialize").Invoke(panel, new object[]
            {
                new ProgressiveState { active = true, currentProgress = 3, progressiveSize = 10, checkpoints = new List<ProgressiveCheckpoint>() },
                environment
            });

            Assert.Equal("3/10", scene.FindById<ControlNode>("progress_map").FindById<AbstractTextRendererNode>("value_txt").TextRenderer.Text);
        }
    }
}
