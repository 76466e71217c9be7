/*
 * Priority queue on top of Heap, where each public member holds the _syncRoot lock. Dequeue and
 * Peek return the element the comparison ranks greatest. Without a comparison, Comparer<T>.Default
 * is used, which throws at compare time for a T that has no ordering. Enumeration, ToArray and
 * CopyTo work on a clone taken under the lock. They yield elements in dequeue order and do not see
 * later changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RemoteResources
{
    public sealed class PriorityQueue<T> : IEnumerable<T>, ICollection
    {
	    private readonly Heap<T> _heap;
        /// <summary>
        /// ICollection.SyncRoot exposes this same lock, so a caller can lock it to make several
        /// calls atomic while the methods keep working, since Monitor locks are reentrant.
        /// </summary>
        private readonly object _syncRoot = new object();

        public PriorityQueue()
        {
			_heap = new Heap<T>(Comparer<T>.Default.Compare);
        }

        public PriorityQueue(int capacity)
        {
			_heap = new Heap<T>(capacity, Comparer<T>.Default.Compare);
        }

        public PriorityQueue(Func<T, T, int> comparison)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

			_heap = new Heap<T>(comparison);
        }

        public PriorityQueue(IComparer<T> comparer)
        {
            if (comparer == null)
                throw new ArgumentNullException(nameof(comparer));

			_heap = new Heap<T>(comparer.Compare);
        }

        public PriorityQueue(int capacity, Func<T, T, int> comparison)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

			_heap = new Heap<T>(capacity, comparison);
        }

        public PriorityQueue(int capacity, IComparer<T> comparer)
        {
            if (comparer == null)
                throw new ArgumentNullException(nameof(comparer));

			_heap = new Heap<T>(capacity, comparer.Compare);
        }

        public PriorityQueue(IEnumerable<T> collection)
        {
			_heap = new Heap<T>(Comparer<T>.Default.Compare, collection);
        }

        public PriorityQueue(Func<T, T, int> comparison, IEnumerable<T> collection)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

			_heap = new Heap<T>(comparison, collection);
        }

        public PriorityQueue(IComparer<T> comparer, IEnumerable<T> collection)
        {
            if (comparer == null)
                throw new ArgumentNullException(nameof(comparer));

			_heap = new Heap<T>(comparer.Compare, collection);
        }
        /// <summary>
        /// Read without taking the lock.
        /// </summary>
        public int Count => _heap.Count;

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _syncRoot;

        public void Enqueue(T item)
        {
            lock (_syncRoot)
            {
	            _heap.Enqueue(item);
            }
        }

        public T Dequeue()
        {
            lock (_syncRoot)
            {
                // An empty queue throws here instead of failing inside Heap.
                if(_heap.Count == 0)
                    throw new InvalidOperationException("An attempt was made to remove the top item in an empty priority queue.");
                return _heap.Dequeue();
            }
        }

        /// <summary>
        /// The non-throwing form of Dequeue. On an empty queue it leaves item as default(T) and
        /// returns false.
        /// </summary>
        public bool TryDequeue(out T item)
        {
            lock (_syncRoot)
            {
                if (_heap.Count == 0)
                {
                    item = default(T);
                    return false;
                }

                item = _heap.Dequeue();
                return true;
            }
        }

        public T Peek()
        {
            lock (_syncRoot)
            {
                if (_heap.Count == 0)
                    throw new InvalidOperationException("An attempt was made to view the top item in an empty priority queue.");

                return _heap.Top;
            }
        }

        public bool Contains(T item)
        {
            lock (_syncRoot)
            {
                return _heap.Contains(item);
            }
        }

        public T Find(Func<T, bool> predicate)
        {
            lock (_syncRoot)
            {
                return _heap.Find(predicate);
            }
        }

        /// <summary>
        /// Returns default(T) when nothing matches. Among several matches it picks the first in
        /// storage order, not the highest priority.
        /// </summary>
        public T Remove(Func<T, bool> predicate)
        {
	        lock (_syncRoot)
	        {
		        return _heap.Remove(predicate);
	        }
        }

        public bool Remove(T item)
        {
	        lock (_syncRoot)
	        {
		        return _heap.Remove(item);
	        }
        }

        public void Clear()
        {
            lock (_syncRoot)
            {
                _heap.Clear();
            }
        }

        /// <summary>
        /// The whole queue is cloned up front. Each element then costs one heap removal on the
        /// copy, so a full pass is O(n log n) and the live queue is never touched.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            var heapSnapshot = GetHeapSnapshot();
            while (heapSnapshot.Count > 0)
                yield return heapSnapshot.Dequeue();
        }

        public T[] ToArray()
        {
            var heapSnapshot = GetHeapSnapshot();
            var result = new T[heapSnapshot.Count];
            CopyToInternal(heapSnapshot, result, 0);
            return result;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only an array typed T[] is accepted. The array must have room from index onward for the
        /// snapshot taken at this moment.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            if (array == null)
                throw new ArgumentNullException(nameof(array));
            if (index < 0)
                throw new ArgumentOutOfRangeException(nameof(index), index, "The index was negative or beyond the bounds of the list.");

            var arr = array as T[];
            if (arr == null)
                throw new ArgumentException("The array contained the wrong type of items.");

            var heapSnapshot = GetHeapSnapshot();
            // The size check uses the snapshot, so it holds even if the queue grows after it was
            // taken.
            if (heapSnapshot.Count > array.Length - index)
                throw new ArgumentException("The index was negative or beyond the bounds of the list.", nameof(index));
            CopyToInternal(heapSnapshot, arr, index);
        }

        private Heap<T> GetHeapSnapshot()
        {
            lock (_syncRoot)
            {
	            return _heap.Clone();
            }
        }

        /// <summary>
        /// Empties the given heap while copying, so it may only be passed a snapshot.
        /// </summary>
        private static void CopyToInternal(Heap<T> copySource, T[] array, int index)
        {
            while (copySource.Count > 0)
            {
                array[index] = copySource.Dequeue();
                ++index;
            }
        }
    }
}
