/*
 * Keeps values in insertion order with lookup by key. Each value is a node in a linked list, and a
 * dictionary maps its key to that node. Lookup and removal by key therefore skip walking the list,
 * while First gives the oldest remaining entry. Every member locks the same object.
 */
using System.Collections.Generic;

namespace Nucleus.Types
{
    public class HashedLinkedList<TKey, TValue>
    {
        private readonly Dictionary<TKey, LinkedListNode<TValue>> _hash;
        private readonly LinkedList<TValue> _linkedList;
        private readonly object _sync;

        public HashedLinkedList()
        {
            _linkedList = new LinkedList<TValue>();
            _hash = new Dictionary<TKey, LinkedListNode<TValue>>();
            _sync = new object();
        }

        public LinkedListNode<TValue> First
        {
            get
            {
                lock (_sync)
                {
                    return _linkedList.First;
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            lock (_sync)
            {
                var node = new LinkedListNode<TValue>(value);
                // Dictionary.Add throws on a duplicate key before the node is linked, so the list
                // and the dictionary stay in step.
                _hash.Add(key, node);
                _linkedList.AddLast(node);
            }
        }

        /// <summary>
        /// Returns the live list node rather than a copy of the value, and callers use it outside
        /// the lock.
        /// </summary>
        public bool TryGetValue(TKey key, out LinkedListNode<TValue> value)
        {
            lock (_sync)
            {
                return _hash.TryGetValue(key, out value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (_sync)
            {
                return _hash.ContainsKey(key);
            }
        }

        public bool Remove(TKey key)
        {
            lock (_sync)
            {
                if (_hash.TryGetValue(key, out var node))
                {
                    _hash.Remove(key);
                    // Removing by node avoids a linear search through the list.
                    _linkedList.Remove(node);
                    return true;
                }

                return false;
            }
        }

        public void Clear()
        {
            lock (_sync)
            {
                _hash.Clear();
                _linkedList.Clear();
            }
        }
    }
}
