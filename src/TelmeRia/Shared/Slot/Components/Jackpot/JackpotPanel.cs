using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.Components.Jackpot
{
    /// <summary>
    /// The jackpot items of one panel, in the order they were added. Items come in already
    /// subscribed (the panel builders subscribe them); Dispose unsubscribes them all. Items are
    /// added in the order of their jackpot ids, starting at 0, so an id is also the item's place.
    /// </summary>
    public class JackpotPanel<T> : IJackpotPanel<T> where T : IJackpotItemListener
    {
        private readonly List<T> _items = new List<T>();

        public bool IsEnabled { get; set; }

        public IReadOnlyList<T> Items => _items;

        public T this[int id] => _items[id];

        public T GetItem(Func<T, bool> func)
        {
            return _items.First(func);
        }

        public void AddItem(T item)
        {
            _items.Add(item);
        }

        public void Dispose()
        {
            foreach (var item in _items)
            {
                item.Unsubscribe();
            }

            _items.Clear();
        }
    }
}
