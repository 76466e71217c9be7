using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Components.RandomFeature
{
    /// <summary>
    /// The panel's cells, head (index 0) first: a taken holder leaves an empty cell until Compress
    /// moves the holders behind it towards the head.
    /// </summary>
    internal class RandomFeatureQueue<TFeatureItem> : IRandomFeatureQueue<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        private readonly IRandomFeatureHolder<TFeatureItem>[] _items;

        public RandomFeatureQueue(int maxItemCount, int itemsStartIndex)
        {
            _items = new IRandomFeatureHolder<TFeatureItem>[maxItemCount];
            ItemsStartIndex = itemsStartIndex;
        }

        public int MaxItemCount => _items.Length;

        public int ItemsStartIndex { get; }

        public IReadOnlyList<IRandomFeatureHolder<TFeatureItem>> Items => _items;

        /// <summary>
        /// Fills the cells from the head; holders beyond MaxItemCount are not queued.
        /// </summary>
        public void Initialize(IEnumerable<IRandomFeatureHolder<TFeatureItem>> featureHolders)
        {
            Array.Clear(_items, 0, _items.Length);
            var index = 0;
            foreach (var holder in featureHolders.Take(MaxItemCount))
                _items[index++] = holder;
        }

        public IRandomFeatureHolder<TFeatureItem> Take(int position)
        {
            var holder = _items[position];
            _items[position] = null;
            return holder;
        }

        /// <summary>
        /// The holders keep their order; with cells [a, -, b, -, c] the moves are 2 to 1 and 4 to 2.
        /// </summary>
        public IList<QueuePositionMove> Compress()
        {
            var moves = new List<QueuePositionMove>();
            var target = 0;
            for (var source = 0; source < _items.Length; source++)
            {
                if (_items[source] == null)
                    continue;
                if (source != target)
                {
                    _items[target] = _items[source];
                    _items[source] = null;
                    moves.Add(new QueuePositionMove(source, target));
                }
                target++;
            }

            return moves;
        }

        /// <summary>
        /// The holder takes the cell after the last queued one; a full queue throws.
        /// </summary>
        public void Enqueue(IRandomFeatureHolder<TFeatureItem> featureHolder)
        {
            _items[Array.FindLastIndex(_items, item => item != null) + 1] = featureHolder;
        }
    }
}
