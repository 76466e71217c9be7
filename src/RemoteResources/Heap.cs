/*
 * Binary heap kept in a List and ordered by the given comparison, using the HeapExtensions
 * helpers. The element the comparison ranks greatest sits at index 0, because an element moves up
 * while its parent compares lower. Removing an arbitrary item rebuilds the whole heap. Clone gives
 * an independent list that holds the same elements.
 */
using System;
using System.Collections.Generic;

namespace RemoteResources
{
    public class Heap<T>
    {
        private readonly List<T> _list;
        private readonly Func<T, T, int> _comparison;

        public Heap(Func<T, T, int> comparison)
        {
            _list = new List<T>();
            _comparison = comparison;
        }

        public Heap(int capacity, Func<T, T, int> comparison)
        {
            _list = new List<T>(capacity);
            _comparison = comparison;
        }

        public Heap(Func<T, T, int> comparison, IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
            _comparison = comparison;
            // The constructor taking a collection copies it and heapifies it in one pass instead
            // of adding the items one by one.
            _list.HeapMake(0, _list.Count, _comparison);
        }

        private Heap(Heap<T> other)
        {
            _list = new List<T>(other._list);
            _comparison = other._comparison;
        }

        public int Count => _list.Count;

        /// <summary>
        /// On an empty heap this throws, from the List indexer.
        /// </summary>
        public T Top => _list[0];

        public Heap<T> Clone()
        {
            return new Heap<T>(this);
        }

        public void Enqueue(T item)
        {
            // The item is appended first, and HeapAdd then sifts the last slot up into place.
            _list.Add(item);
            _list.HeapAdd(0, _list.Count, _comparison);
        }

        public T Dequeue()
        {
            // HeapRemove moves the top into the last slot and restores the heap over the others,
            // so the value removed from the end is the former top.
            _list.HeapRemove(0, _list.Count, _comparison);
            var lastElementIndex = _list.Count - 1;
            var result = _list[lastElementIndex];
            _list.RemoveAt(lastElementIndex);
            return result;
        }

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public T Find(Func<T, bool> predicate)
        {
            return _list.Find(i => predicate(i));
        }

        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Removes the first match in list order, not in priority order, and then rebuilds the heap
        /// over all remaining items.
        /// </summary>
        public T Remove(Func<T, bool> predicate)
        {
	        var item = _list.Find(i => predicate(i));
	        _list.Remove(item);
			_list.HeapMake(0, _list.Count, _comparison);
	        return item;
		}

		public bool Remove(T item)
        {
			if (_list.Remove(item))
			{
				_list.HeapMake(0, _list.Count, _comparison);
				return true;
			}
	        return false;
		}
    }
}
