// Stand-in for the engine's Monosyne.Utils.SetArray<T>: a set kept in adding order and read as an array, which is
// made anew after each change (a caller looping over Array by index sees the change on its next read).
using System.Collections.Generic;

namespace Monosyne.Utils
{
    public class SetArray<T> : IArrayHolder<T>
    {
        private readonly List<T> _items = new List<T>();

        public T[] Array { get; private set; } = System.Array.Empty<T>();

        /// <summary>Adds the item; false when it was already there.</summary>
        public bool Add(T item)
        {
            if (_items.Contains(item)) return false;
            _items.Add(item);
            Array = _items.ToArray();
            return true;
        }

        public bool Remove(T item)
        {
            if (!_items.Remove(item)) return false;
            Array = _items.ToArray();
            return true;
        }

        public void Clear()
        {
            _items.Clear();
            Array = System.Array.Empty<T>();
        }
    }
}
