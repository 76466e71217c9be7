/*
 * Checks that engine actions and events run on the game's frame loop. The random composite shows
 * its features in turn with a delay between them and stops when cancelled, and the accelerate
 * worker reaches listeners added to the aggregator. The gravestone panel finishes every step at
 * once except the last, and the dragon-run bar tweens from its current value. Time moves only
 * through Frames, which calls Game.Tick a set number of times, so each assert sees a known elapsed
 * time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using Slots.Common;
using ZALVETIA.Common.UI.Model.DragonRun.TopPanel;
using TelmeRia.Slot.Slot.Slot231.Features;
using TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using Xunit;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace BrivaRix.Tests.Engine
{
    public class ActionsAndEventsTests
    {
        /// <summary>
        /// A feature that adds its name to the shared log when its action runs, so the log shows
        /// both order and timing.
        /// </summary>
        private sealed class Processor : ISlot231RandomFeatureProcessor
        {
            private readonly string _name;
            private readonly List<string> _log;

            public Processor(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public AbstractIntervalAction ShowFeature()
            {
                return new FuncIntervalAction(() => _log.Add(_name));
            }
        }

        /// <summary>
        /// Counts the Accelerate messages delivered to it.
        /// </summary>
        private sealed class AccelerateListener : IListener<ReelsEvents.Accelerate>
        {
            public int Received { get; private set; }

            public void Handle(ReelsEvents.Accelerate message)
            {
                Received++;
            }
        }

        /// <summary>
        /// Advances the game by count ticks of the given length; for example, 25 ticks of 16 ms
        /// make 400 ms.
        /// </summary>
        private static void Frames(Game game, int count, int milliseconds)
        {
            for (var i = 0; i < count; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(milliseconds));
            }
        }

        [Fact]
        public async Task CompositeShowsEachFeatureThenWaitsItsDelayOnTheFrameLoop()
        {
            var log = new List<string>();
            var composite = new Slot231RandomComposite(new ISlot231RandomFeatureProcessor[]
            {
                new Processor("first", log), new Processor("second", log)
            });
            var game = new Game();
            var run = new ActionLauncher(game.FramePulse).StartActionAsync(composite.ShowFeature());

            // Starting the action shows nothing until the first tick.
            Assert.Empty(log);
            Frames(game, 1, 16);
            Assert.Equal(new[] { "first" }, log);

            // After 26 ticks (416 ms) the second feature has shown, but the run is still waiting
            // out a delay.
            Frames(game, 25, 16);
            Assert.Equal(new[] { "first", "second" }, log);
            Assert.False(run.IsCompleted);

            Frames(game, 25, 16);
            // Another 400 ms ends the last delay. WaitAsync fails the test after 5 seconds instead
            // of hanging.
            await run.WaitAsync(TimeSpan.FromSeconds(5));
        }

        [Fact]
        public async Task LauncherCancelledByItsTokenSourceStopsTheRun()
        {
            var composite = new Slot231RandomComposite(new ISlot231RandomFeatureProcessor[] { new Processor("only", new List<string>()) });
            var game = new Game();
            var cancellation = new CancellationTokenSource();
            // Passes the launcher its own token source; cancelling it ends the run with an
            // OperationCanceledException or a subtype.
            var run = new ActionLauncher(game.FramePulse, cancellation).StartActionAsync(composite.ShowFeature());

            Frames(game, 2, 16);
            cancellation.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => run);
        }

        [Fact]
        public async Task AccelerateWorkerReachesTheAggregatorsListeners()
        {
            var aggregator = new EventAggregator();
            var listener = new AccelerateListener();
            aggregator.AddListener(listener);

            // The worker's single run must deliver exactly one Accelerate to the listener.
            await new Slot277AccelerateEventWorker(aggregator).DoWorkAsync(CancellationToken.None);

            Assert.Equal(1, listener.Received);
        }

        [Fact]
        public async Task RemovedListenerHearsNothing()
        {
            var aggregator = new EventAggregator();
            var listener = new AccelerateListener();
            aggregator.AddListener(listener);
            aggregator.RemoveListener(listener);

            await new Slot277AccelerateEventWorker(aggregator).DoWorkAsync(CancellationToken.None);

            Assert.Equal(0, listener.Received);
        }

        private sealed class ProgressiveConfig : ISlot276ProgressiveConfig
        {
            /// <summary>
            /// A maximum of 3 makes progress 3 the final step.
            /// </summary>
            public int MaxProgressSize => 3;

            public int DefaultProgressSize => 0;
        }

        private sealed class SceneProvider : ISlotSceneProvider
        {
            public ContainerNode SlotScene { get; set; }

            public ContainerNode GameScene => null;

            public ContainerNode SoundScene => null;
        }

        [Fact]
        public async Task GravestonePanelWaitsOnTheFrameLoopOnlyForTheFinalStep()
        {
            var game = new Game();
            var scene = new ContainerNode(game) { Blank = true };
            var panel = new Slot276GravestonePanelViewController(1, new ProgressiveConfig(), new SceneProvider { SlotScene = scene });

            // A step below the maximum switches state at once, so the task is already complete.
            Assert.True(panel.SetProgressAsync(2, CancellationToken.None).IsCompleted);
            Assert.True(panel.IsInState("step_2"));

            var last = panel.SetProgressAsync(3, CancellationToken.None);
            // Reaching the maximum waits on frames, so the task stays pending until ticks run.
            Assert.False(last.IsCompleted);
            Frames(game, 2, 16);
            await last.WaitAsync(TimeSpan.FromSeconds(5));
            // step_3 replaces step_2 rather than being added alongside it.
            Assert.False(panel.IsInState("step_2"));
            Assert.True(panel.IsInState("step_3"));
        }

        [Fact]
        public async Task DragonRunProgressTweensOnTheFrameLoopFromWhereTheBarIs()
        {
            var game = new Game();
            var panel = new DragonRunTopPanelUiControl(new ControlNode(game) { Blank = true });
            panel.Initialize();
            // The bar starts at 0.2, so the tween runs from 0.2 to 1.
            panel.SetProgressWithoutAnimation(0.2f);
            var bar = panel.SceneObject.FindById<ControlNode>("prizePanel").FindById<Monosyne.Scene.V3.Widgets.ProgressBarNode>("progressBar");

            var run = panel.SetProgressAnimated(1f);
            Frames(game, 1, 16);
            // One 16 ms tick and then one 500 ms tick must leave the bar between 0.5 and 0.7:
            // moving, but not yet done.
            Frames(game, 1, 500);
            Assert.InRange(bar.Numeric.Value, 0.5f, 0.7f);
            Assert.False(run.IsCompleted);

            // Another 500 ms finishes the tween at exactly 1.
            Frames(game, 1, 500);
            await run.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal(1f, bar.Numeric.Value);
        }
    }
}
