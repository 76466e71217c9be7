using System;
using System.Collections.Generic;

namespace Core.Events
{
    /// <summary>
    /// An event source that keeps every raised value, so a late subscriber can be given the
    /// values raised before it subscribed.
    /// </summary>
    public class HistoricalEventSource<T> : EventSource<T>
    {
        private readonly List<T> _history = new List<T>();

        public override void Raise(T value)
        {
            lock (Sync)
            {
                _history.Add(value);
            }

            base.Raise(value);
        }

        /// <summary>
        /// Hands the handler every value raised so far, in order, then subscribes it.
        /// </summary>
        public void SubscribeWithReplay(Action<T> handler)
        {
            T[] history;
            lock (Sync)
            {
                history = _history.ToArray();
            }

            foreach (var value in history)
            {
                handler(value);
            }

            Subscribe(handler);
        }

        public override void Dispose()
        {
            lock (Sync)
            {
                _history.Clear();
            }

            base.Dispose();
        }
    }
}
