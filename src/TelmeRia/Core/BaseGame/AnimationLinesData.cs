/*
 * Groups animation data for each coloring type: every AnimationLinesDataItem owns three lists
 * (coloring lines, icon cells and wild line indexes), which start empty and are handed out by
 * reference so that callers fill them in place. AnimationLinesData wraps a private list of these
 * items, and its count, indexer, add, insert, search, remove, clear and enumeration all pass
 * straight through to that list.
 */
using System.Collections;
using System.Collections.Generic;

using TelmeRia.Core.Lines;

namespace TelmeRia.Core.BaseGame
{   
    /// <summary>
    /// Animation Line data item by type of Coloring at Canvas
    /// </summary>
    public class AnimationLinesDataItem
    {
        /// <summary>
        /// The batches
        /// </summary>
        private readonly List<ColoringLine> linesBatch;

        /// <summary>
        /// The batches
        /// </summary>
        private readonly List<IconIndex> iconsBatch;

        /// <summary>
        /// Returns the live list, so callers can change its contents, but the readonly field keeps
        /// the same list for the item's lifetime.
        /// </summary>
        public List<ColoringLine> LinesBatch
        {
            get { return linesBatch; }
        }

        public List<IconIndex> IconsBatch
        {
            get { return iconsBatch; }
        }

        private readonly List<int> wilds;

        /// <summary>
        /// List of Wild Lines indexes
        /// </summary>
        public List<int> Wilds
        {
            get{ return wilds; }
        }

        /// <summary>
        /// Ctor - Allocates new empties lists for Lines, Icons and Wilds
        /// </summary>
        public AnimationLinesDataItem()
        {
            linesBatch = new List<ColoringLine>();

            iconsBatch = new List<IconIndex>();

            wilds = new List<int>();
        }
    }

    public class AnimationLinesData : IEnumerable<AnimationLinesDataItem>
    {
        private readonly List<AnimationLinesDataItem> _items;

        public int Count { get { return _items.Count; } }

        public AnimationLinesData()
        {
            _items = new List<AnimationLinesDataItem>();
        }

        /// <summary>
        /// An out-of-range index throws from the underlying List in both get and set.
        /// </summary>
        public AnimationLinesDataItem this[int index]
        {
            get{ return _items[index];}
            set { _items[index] = value; }

        }

        public void Add(AnimationLinesDataItem item)
        {
            _items.Add(item);
        }

        public void Insert(int index, AnimationLinesDataItem item)
        {
            _items.Insert(index, item);
        }

        /// <summary>
        /// AnimationLinesDataItem does not override Equals, so this matches by reference and
        /// returns -1 when the item is absent.
        /// </summary>
        public int IndexOf(AnimationLinesDataItem item)
        {
            return _items.IndexOf(item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Changing the collection while enumerating makes the List enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<AnimationLinesDataItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
}
