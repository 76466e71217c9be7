/*
 * Checks QueuedIdleStateAnimator, which is driven by the frame pulse. It starts its items' idle
 * states one after another in a loop, and only after the initial delay. A token cancelled before
 * any frame keeps the queue from starting any item.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Monosyne;
using Slots.Common.UI;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class QueuedIdleStateAnimatorTests
    {
        private class Item : IIdleStatedItem
        {
            private readonly List<string> _log;
            private readonly string _name;

            public Item(List<string> log, string name)
            {
                _log = log;
                _name = name;
            }

            public void StartIdleState() => _log.Add(_name);

            public void StopIdleState() => _log.Add("stop " + _name);
        }

        [Fact]
        public void ItemsIdleInTurnAfterEachPause()
        {
            var game = new Game();
            var log = new List<string>();
            var animator = new QueuedIdleStateAnimator(game.FramePulse, CancellationToken.None, 100, 100);
            animator.AddItem(new Item(log, "a"));
            animator.AddItem(new Item(log, "b"));

            // After the 50 passed here, a 140 ms tick still starts nothing. Each following 100 ms
            // tick starts the next item, wrapping from b back to a.
            animator.StartAnimationQueue(50);
            game.Tick(TimeSpan.FromMilliseconds(140));
            Assert.Empty(log);
            for (var i = 0; i < 3; i++) game.Tick(TimeSpan.FromMilliseconds(100));

            // No "stop" entries appear, so moving on to the next item does not call StopIdleState
            // in this setup.
            Assert.Equal(new[] { "a", "b", "a" }, log);
        }

        [Fact]
        public void CancelledTokenStopsTheQueue()
        {
            var game = new Game();
            var log = new List<string>();
            var source = new CancellationTokenSource();
            var animator = new QueuedIdleStateAnimator(game.FramePulse, source.Token, 100, 100);
            animator.AddItem(new Item(log, "a"));
            animator.StartAnimationQueue();

            // The token is cancelled before any tick, so even 500 ms of frames start nothing.
            source.Cancel();
            game.Tick(TimeSpan.FromMilliseconds(500));

            Assert.Empty(log);
        }
    }
}
