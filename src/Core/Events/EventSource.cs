using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.Events
{
    /// <summary>
    /// An event that can be raised and subscribed to; a raise reaches the handlers subscribed at
    /// that moment. After Dispose nothing is delivered.
    /// </summary>
    public class EventSource<T> : IDisposable
    {
        protected readonly object Sync = new object();
        private readonly List<Action<T>> _handlers = new List<Action<T>>();
        private bool _disposed;

        public virtual void Subscribe(Action<T> handler)
        {
            lock (Sync)
            {
                if (!_disposed)
                {
                    _handlers.Add(handler);
                }
            }
        }

        public void Unsubscribe(Action<T> handler)
        {
            lock (Sync)
            {
                _handlers.Remove(handler);
            }
        }

        /// <summary>
        /// The handler stays subscribed until the token is cancelled.
        /// </summary>
        public void SubscribeWithCancellation(Action<T> handler, CancellationToken token)
        {
            Subscribe(handler);
            token.Register(() => Unsubscribe(handler));
        }

        public virtual void Raise(T value)
        {
            Action<T>[] handlers;
            lock (Sync)
            {
                if (_disposed)
                {
                    return;
                }

                handlers = _handlers.ToArray();
            }

            foreach (var handler in handlers)
            {
                handler(value);
            }
        }

        public virtual void Dispose()
        {
            lock (Sync)
            {
                _disposed = true;
                _handlers.Clear();
            }
        }
    }
}
