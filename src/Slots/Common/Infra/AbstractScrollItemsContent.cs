using System;
using System.Collections.Generic;

namespace Slots.Common.Infra
{
    /// <summary>
    /// The items of a scroll reel: their names in order, the one selected, and how many rows show at once.
    /// </summary>
    public abstract class AbstractScrollItemsContent
    {
        private string[] _items;

        protected AbstractScrollItemsContent(string[] items)
        {
            _items = items;
        }

        public abstract int MaxVisibleCount { get; }

        public IReadOnlyList<string> Items => _items;

        /// <summary>
        /// The index of the selected item; 0 when the item asked for is not among them.
        /// </summary>
        public int SelectedIndex { get; private set; }

        /// <summary>
        /// Sets the items and selects the one named value.
        /// </summary>
        protected void Initialize(string[] items, string value)
        {
            _items = items;
            SelectedIndex = Math.Max(0, Array.IndexOf(items, value));
        }
    }
}
