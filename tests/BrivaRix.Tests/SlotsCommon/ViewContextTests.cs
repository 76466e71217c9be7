/*
 * Tests the component manager's draw order and covering rules, and how ViewContextV3Base shows a
 * popup. The popup is added to the game's children and opened. It is then taken away when it
 * closes, when back navigation closes it, or when its token is cancelled. Popup records opening
 * and reports results, and the two frame helpers tick the game so async work driven by frames can
 * move on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ViewContextTests
    {
        /// <summary>
        /// Open sets Opened before raising OnOpened. Close without a result reports 0. Back
        /// navigation closes with -1 and returns true to say the back press was handled.
        /// </summary>
        private class Popup : IContentViewWithResult<int>, INavigationBackSupport
        {
            public Popup(Game game) => Content = new ContainerNode(game);
            public ContainerNode Content { get; }
            public event Action OnOpened;
            public event Action<int> OnClosed;
            public bool Opened;
            public void Open() { Opened = true; OnOpened?.Invoke(); }
            public void Close() => Close(0);
            public void Close(int result) => OnClosed?.Invoke(result);
            public bool OnNavigateBack() { Close(-1); return true; }
        }

        /// <summary>
        /// Ticks the game 50 ms and yields for a millisecond, at most 100 times, until the
        /// condition holds. It returns quietly if the condition never does, so callers assert
        /// afterwards.
        /// </summary>
        private static async Task Frames(Game game, Func<bool> until)
        {
            for (var i = 0; i < 100 && !until(); i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(50));
                await Task.Delay(1);
            }
        }

        /// <summary>
        /// Same loop, but it stops when the task completes and then awaits the task, so its result
        /// or exception reaches the test. After 100 frames it awaits anyway, with no more ticks.
        /// </summary>
        private static async Task<T> RunFrames<T>(Game game, Task<T> task)
        {
            for (var i = 0; i < 100 && !task.IsCompleted; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(50));
                await Task.Delay(1);
            }
            return await task;
        }

        [Fact]
        public void ComponentsKeptOnTopStayAboveAndOpaqueOnesCoverTheRest()
        {
            var game = new SlotsGame();
            var manager = game.ComponentManager;
            var lobby = new ContainerNode(game);
            var overlay = new ContainerNode(game);
            var popup = new ContainerNode(game);

            manager.Add(lobby, new ComponentOption());
            // The overlay is kept on top and is opaque, and its Remove mode lets the manager hide
            // it and take it out of the game's children.
            manager.Add(overlay, new ComponentOption { Mode = Mode.Top | Mode.ShowHide | Mode.Remove, Transparent = false });
            manager.Add(popup, new ComponentOption());

            // The popup is added after the overlay yet still draws below it. The opaque overlay
            // covers the lobby, and nothing covers the overlay.
            Assert.True(popup.DrawOrder < overlay.DrawOrder);
            Assert.True(manager.IsCovered(lobby));
            Assert.False(manager.IsCovered(overlay));

            manager.Remove(overlay);
            Assert.False(overlay.Visible);
            Assert.DoesNotContain(overlay, game.Children);
            // With the opaque overlay gone, the lobby is no longer covered.
            Assert.False(manager.IsCovered(lobby));
        }

        [Fact]
        public async Task APopupShowsUntilItClosesAndTheBackButtonClosesIt()
        {
            var game = new SlotsGame();
            var navigation = new NavigationStackService();
            var context = new ViewContextV3Base(game.ComponentManager, navigation);
            var popup = new Popup(game);

            var shown = context.ShowModalPopupV3Async(popup, CancellationToken.None);
            await Frames(game, () => popup.Opened);
            Assert.True(popup.Opened);
            Assert.Contains(popup.Content, game.Children);

            // True because the shown popup was put on the navigation stack and its OnNavigateBack
            // closed it with -1.
            Assert.True(navigation.NavigateBack());

            Assert.Equal(-1, await RunFrames(game, shown));
            Assert.DoesNotContain(popup.Content, game.Children);
            // The closed popup is off the stack, so no one handles back any more.
            Assert.False(navigation.NavigateBack());
        }

        [Fact]
        public async Task CancellingEndsTheWaitAndTakesThePopupAway()
        {
            var game = new SlotsGame();
            var context = new ViewContextV3Base(game.ComponentManager, new NavigationStackService());
            var popup = new Popup(game);
            var source = new CancellationTokenSource();

            var shown = context.ShowPopupV3Async(popup, source.Token);
            await Frames(game, () => popup.Opened);
            // Cancelled only after the popup has opened, so the cancel path must also undo the
            // showing.
            source.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => RunFrames(game, shown));
            Assert.DoesNotContain(popup.Content, game.Children);
        }
    }
}
