using System;
using System.Collections;
using System.Collections.Generic;

namespace Slots.Common.Utils
{
    /// <summary>
    /// Walks a list round and round: after the last item MoveNext comes back to the first, and
    /// before the first MovePrev goes to the last. It starts (and Reset brings it back) at the index
    /// it was made with; -1 stands before the first item, so the first MoveNext gives item 0.
    /// </summary>
    public class CircularIterator<T> : IEnumerator<T>
    {
        private readonly IList<T> _items;
        private readonly int _startIndex;
        private int _index;

        public CircularIterator(IList<T> items, int startIndex)
        {
            _items = items;
            _startIndex = startIndex;
            _index = startIndex;
        }

        public T Current => _items[_index];

        object IEnumerator.Current => Current;

        /// <summary>
        /// False only for an empty list, which has nothing to go round.
        /// </summary>
        public bool MoveNext()
        {
            if (_items.Count == 0)
            {
                return false;
            }

            _index = (_index + 1) % _items.Count;
            return true;
        }

        public bool MovePrev()
        {
            if (_items.Count == 0)
            {
                return false;
            }

            _index = (_index - 1 + _items.Count) % _items.Count;
            return true;
        }

        /// <summary>
        /// Every item once, in list order; the position is left as it is.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            foreach (var item in _items)
            {
                action(item);
            }
        }

        public void Reset()
        {
            _index = _startIndex;
        }

        public void Dispose()
        {
        }
    }
}
