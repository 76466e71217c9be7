/*
 * Checks DominoAnimationProvider on top of a DominoPanelComponent. Each tuple gives a position, a
 * value and whether that domino flies. GetFlyingAction lays the flying dominoes on the panel, each
 * matched to the previous top, and reports through a ref flag whether the board is full. The
 * environment supplies a SlotUiControlFactory that makes the "common" and "gold" domino controls.
 * The panel starts empty from InitPanel with an empty list and 0. The built action runs through an
 * ActionLauncher on the game's FramePulse, and 16 ms ticks drive it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Utils;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.DominoFeature.Animation;
using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.SlotComponents
{
    public class DominoFeatureTests
    {
        [Fact]
        public async Task FlyingDominoesAreLaidMatchedToThePreviousTopAndAFilledPathCompletesTheBoard()
        {
            var game = new SlotsGame();
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                game, null, new ContainerNode(game) { Blank = true }, null, null, null, null, null, null, null, null, null,
                new CancellationTokenSource(), new EventAggregator(), null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, new SlotUiControlFactory(game), null);
            var panel = new DominoPanelComponent(new DominoTimerComponent());
            panel.SetGameEnvironment(environment);
            panel.Initialize();
            panel.InitPanel(new List<int>(), 0);
            var provider = new DominoAnimationProvider(panel, new List<DominoUiControl>
            {
                environment.SlotUiControlFactory.CreateAndInitialize<DominoUiControl>("common"),
                environment.SlotUiControlFactory.CreateAndInitialize<DominoUiControl>("gold")
            }, Vector2D.Zero);

            // 2-3 is laid as it is (top 2); 2-5 is turned round so that its 2 meets that top, its 5 on top; the gold
            // one doubles the 5; the 1-4 that does not fly is not laid.
            var complete = false;
            // The ref flag is written while the action is being built. The second call at the end
            // never runs its action and still sets it.
            var run = new ActionLauncher(game.FramePulse).StartActionAsync(provider.GetFlyingAction(new List<Tuple<Vector2D, int, bool>>
            {
                Tuple.Create(Vector2D.Zero, 7, true), Tuple.Create(Vector2D.Zero, 9, true),
                Tuple.Create(Vector2D.Zero, 21, true), Tuple.Create(Vector2D.Zero, 3, false)
            }, ref complete));
            // At most 300 ticks of 16 ms, about 4.8 s of game time. WaitAsync then fails with a
            // TimeoutException after 5 s instead of hanging if the action never finishes.
            for (var i = 0; i < 300 && !run.IsCompleted; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(16));
            }
            await run.WaitAsync(TimeSpan.FromSeconds(5));

            Assert.False(complete);
            Assert.Equal(3, panel.ActiveDominoes);
            Assert.Equal(5, panel.NextDominoState);

            var sevenMore = new List<Tuple<Vector2D, int, bool>>();
            for (var i = 0; i < 7; i++)
            {
                sevenMore.Add(Tuple.Create(Vector2D.Zero, 0, true));
            }
            // Three dominoes are already laid, and seven more flying ones are enough to complete
            // the board.
            provider.GetFlyingAction(sevenMore, ref complete);
            Assert.True(complete);
        }
    }
}
