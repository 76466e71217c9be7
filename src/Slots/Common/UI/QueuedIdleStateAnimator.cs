using System;
using System.Collections.Generic;
using System.Threading;
using Monosyne;

namespace Slots.Common.UI
{
    /// <summary>
    /// Plays the idle animation of its items one at a time, in the order they were added: after a random pause
    /// between the least and the most delay, the item at the head of the queue starts its idle and goes to the
    /// back. Nothing plays before StartAnimationQueue, after the token is cancelled or after Dispose.
    /// </summary>
    public class QueuedIdleStateAnimator : IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly CancellationToken _token;
        private readonly int _minDelay;
        private readonly int _maxDelay;
        private readonly Random _random = new Random();
        private readonly LinkedList<IIdleStatedItem> _items = new LinkedList<IIdleStatedItem>();
        private bool _started;
        private double _untilNext;

        public QueuedIdleStateAnimator(IFramePulse framePulse, CancellationToken token, int minDelay = 3000, int maxDelay = 4000)
        {
            _framePulse = framePulse;
            _token = token;
            _minDelay = minDelay;
            _maxDelay = maxDelay;
        }

        public void AddItem(IIdleStatedItem item)
        {
            _items.AddLast(item);
        }

        /// <summary>Takes the item out of the queue and stops its idle.</summary>
        public void RemoveItem(IIdleStatedItem item)
        {
            if (_items.Remove(item))
            {
                item.StopIdleState();
            }
        }

        /// <summary>Starts the queue; the first idle plays after the start delay plus the usual pause.</summary>
        public void StartAnimationQueue(int startDelay = 0)
        {
            _untilNext = startDelay + NextDelay();
            if (_started)
            {
                return;
            }

            _started = true;
            _framePulse.FramePulsate += OnFramePulsate;
        }

        /// <summary>Stops every item's idle and empties the queue; the queue keeps running for items added later.</summary>
        public void Clear()
        {
            foreach (var item in _items)
            {
                item.StopIdleState();
            }

            _items.Clear();
        }

        public void Dispose()
        {
            Stop();
            _items.Clear();
        }

        private void OnFramePulsate(float elapsed)
        {
            if (_token.IsCancellationRequested)
            {
                Stop();
                return;
            }

            _untilNext -= elapsed;
            if (_untilNext > 0)
            {
                return;
            }

            _untilNext = NextDelay();
            var first = _items.First;
            if (first == null)
            {
                return;
            }

            _items.RemoveFirst();
            _items.AddLast(first);
            first.Value.StartIdleState();
        }

        private void Stop()
        {
            if (!_started)
            {
                return;
            }

            _started = false;
            _framePulse.FramePulsate -= OnFramePulsate;
        }

        private int NextDelay() => _random.Next(_minDelay, Math.Max(_minDelay, _maxDelay) + 1);
    }
}
