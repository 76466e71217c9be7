/*
 * Header dictionary for STOMP frames that wraps a private Dictionary and copies any dictionary
 * passed in, so later changes to the source do not affect it. Keys use the default ordinal,
 * case-sensitive string comparison. The indexer is the intended way in: reading a missing header
 * gives null instead of throwing, and writing replaces any existing value. The Add methods are
 * reachable only through the interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Messaging.Stomp
{
    public class StompHeaderCollection : IDictionary<String, String>
    {
        private readonly Dictionary<String, String> _headers;

        public StompHeaderCollection() : this(new Dictionary<String, String>())
        {
        }

        public StompHeaderCollection(IDictionary<string, string> headers)
        {
            // The copy uses the default comparer rather than the source's, and a null argument
            // throws ArgumentNullException.
            _headers = new Dictionary<string, string>(headers);
            
        }

        public string this[string key]
        {
            get { return GetHeader(key); }
            set { _headers[key] = value; }
        }

        public int Count => _headers.Count;

        public bool IsReadOnly => false;

        public ICollection<string> Keys => _headers.Keys;

        public ICollection<string> Values => _headers.Values;

        void IDictionary<string, string>.Add(string key, string value)
        {
            // Unlike the indexer setter, adding an existing key throws ArgumentException.
            _headers.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return _headers.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return _headers.Remove(key);
        }

        public bool TryGetValue(string key, out string value)
        {
            return _headers.TryGetValue(key, out value);
        }

        public void Clear()
        {
            _headers.Clear();
        }

        /// <summary>
        /// Enumeration is explicit, so foreach works through the interface and yields pairs in the
        /// inner dictionary's order.
        /// </summary>
        IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _headers.GetEnumerator();
        }

        void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> item)
        {
            ((ICollection<KeyValuePair<string, string>>)_headers).Add(item);
        }

        bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item)
        {
            return ((ICollection<KeyValuePair<string, string>>)_headers).Contains(item);
        }

        void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, string>>)_headers).CopyTo(array, arrayIndex);
        }

        bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> item)
        {
            return ((ICollection<KeyValuePair<string, string>>)_headers).Remove(item);
        }

        /// <summary>
        /// Backs the indexer getter; a missing name yields null, which the frame properties pass on
        /// to their callers.
        /// </summary>
        private string GetHeader(string name)
        {
            string value;
            if (_headers.TryGetValue(name, out value))
                return value;
            
            return null;
        }
    }
}
