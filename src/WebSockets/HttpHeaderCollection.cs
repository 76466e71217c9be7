/*
 * Dictionary of header names to values that wraps its own private copy. The indexer returns null
 * for a missing name instead of throwing, which lets request properties read unset headers safely.
 */
using System.Collections;
using System.Collections.Generic;

namespace WebSockets
{
    public class HttpHeaderCollection : IDictionary<string, string>
    {
        private readonly Dictionary<string, string> _headers;

        public HttpHeaderCollection() : this(new Dictionary<string, string>())
        { }
        
        public HttpHeaderCollection(IDictionary<string, string> headers)
        {
            // Copies entries so later changes to the source do not show here. The copy uses the
            // default comparer, so names are matched by exact case even if the source ignored
            // case.
            _headers = new Dictionary<string, string>(headers);
        }

        /// <summary>
        /// Getting a missing name yields null. Setting adds the name or overwrites its value,
        /// unlike Add.
        /// </summary>
        public string this[string key]
        {
            get { return GetHeader(key); }
            set { _headers[key] = value; }
        }

        public int Count => _headers.Count;

        public bool IsReadOnly => false;

        public ICollection<string> Keys => _headers.Keys;

        public ICollection<string> Values => _headers.Values;

        /// <summary>
        /// Throws on a name that is already present; use the indexer to replace a value.
        /// </summary>
        public void Add(string key, string value)
        {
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

        #region Interface members implementation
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
        #endregion

        /// <summary>
        /// Turns a missing key into null, so callers can test for a header without catching an
        /// exception.
        /// </summary>
        private string GetHeader(string name)
        {
            string value;
            if (_headers.TryGetValue(name, out value))
            {
                return value;
            }

            return null;
        }
    }
}
