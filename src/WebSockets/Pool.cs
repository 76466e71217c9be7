using System;
using System.Collections.Concurrent;

namespace WebSockets
{
    /// <summary>
    /// Keeps returned items for reuse and makes new ones when none is free; disposing the pool
    /// disposes the items it holds.
    /// </summary>
    internal sealed class Pool<T> : IDisposable
    {
        private readonly ConcurrentBag<T> _items = new ConcurrentBag<T>();
        private readonly Action<T> _disposeItem;
        private readonly Func<T> _createItem;
        private volatile bool _disposed;

        public Pool(int initialCount, Action<T> disposeItem, Func<T> createItem)
        {
            _disposeItem = disposeItem;
            _createItem = createItem;
            for (var i = 0; i < initialCount; i++)
                _items.Add(createItem());
        }

        /// <summary>
        /// The pool never blocks: with no free item a new one is made at once, whatever the wait.
        /// </summary>
        public T Take(TimeSpan wait)
        {
            return _items.TryTake(out var item) ? item : _createItem();
        }

        public void Return(T item)
        {
            if (_disposed)
                _disposeItem(item);
            else
                _items.Add(item);
        }

        public void Dispose()
        {
            _disposed = true;
            while (_items.TryTake(out var item))
                _disposeItem(item);
        }
    }
}
