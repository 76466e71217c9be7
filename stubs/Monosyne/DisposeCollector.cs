// Stand-in for the engine's Monosyne.DisposeCollector: objects owned by an owner, disposed together when the
// owner asks.
using System;
using System.Collections.Generic;

namespace Monosyne
{
    public class DisposeCollector
    {
        private readonly Dictionary<object, List<IDisposable>> _owned = new Dictionary<object, List<IDisposable>>();

        public T Add<T>(object owner, T obj) where T : IDisposable
        {
            if (!_owned.TryGetValue(owner, out var list)) _owned[owner] = list = new List<IDisposable>();
            list.Add(obj);
            return obj;
        }

        public T Remove<T>(object owner, T obj) where T : IDisposable
        {
            if (_owned.TryGetValue(owner, out var list)) list.Remove(obj);
            return obj;
        }

        /// <summary>Disposes, newest first, everything the owner holds and forgets the owner.</summary>
        public void DisposeAndRemove(object owner)
        {
            if (!_owned.TryGetValue(owner, out var list)) return;
            _owned.Remove(owner);
            for (var i = list.Count - 1; i >= 0; i--) list[i].Dispose();
        }
    }
}
