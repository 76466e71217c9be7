/*
 * Stores values of any type under string keys, with every read and write behind one lock. A read
 * succeeds only when the stored value is an instance of the requested type.
 */
using System.Collections.Generic;

namespace Nucleus
{
    public class NucleusContext
    {
        private readonly object _syncRoot = new object();
        private readonly Dictionary<string, object> _keyValueStore = new Dictionary<string, object>();

        public bool TryGetValue<T>(string key, out T value)
        {
            lock (_syncRoot)
            {
                object tmp;
                // A key whose value has a different type, or whose value is null, reads as
                // missing, so GetValueOrDefault returns the caller's default instead of throwing.
                if (_keyValueStore.TryGetValue(key, out tmp) && tmp is T)
                {
                    var typedTmp = (T)tmp;
                    value = typedTmp;
                    return true;
                }
                value = default(T);
                return false;
            }
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            T result;
            return TryGetValue(key, out result) ? result : defaultValue;
        }

        public void SetValue<T>(string key, T value)
        {
            lock (_syncRoot)
            {
                _keyValueStore[key] = value;
            }
        }
    }
}
