// Stands in for Android.OS.Bundle: a map of keys to values that holds what is put in it.
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// A null key throws here, as a Dictionary does, whereas an Android Bundle accepts null as
        /// a key.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(int capacity)
        {
        }

        public Bundle(Bundle b)
        {
            foreach (var pair in b._values)
                _values[pair.Key] = pair.Value;
        }

        public bool IsEmpty => _values.Count == 0;

        public int Size() => _values.Count;

        /// <summary>
        /// Returns a copy, so removing keys from it leaves the bundle unchanged, unlike Android,
        /// whose keySet is backed by the bundle's own map.
        /// </summary>
        public ICollection<string> KeySet() => _values.Keys.ToList();

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void Remove(string key) => _values.Remove(key);

        public void Clear() => _values.Clear();

        public void PutAll(Bundle b)
        {
            foreach (var pair in b._values)
                _values[pair.Key] = pair.Value;
        }

        /// <summary>The value under the key in its Java form: a bundle as it is, any other value boxed as a Java object.</summary>
        public Java.Lang.Object Get(string key)
        {
            if (!_values.TryGetValue(key, out var value) || value == null)
                return null;
            if (value is Java.Lang.Object javaObject)
                return javaObject;
            var boxed = Java.Interop.JavaVm.Create(value is string ? "java/lang/String" : "java/lang/" + value.GetType().Name, value);
            return (Java.Lang.Object) Java.Lang.Object.Wrap(boxed, typeof(Java.Lang.Object));
        }

        private T Read<T>(string key, T defaultValue) => _values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => Read<string>(key, null);

        public string GetString(string key, string defaultValue) => Read(key, defaultValue);

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key) => Read(key, 0);

        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);

        public void PutLong(string key, long value) => _values[key] = value;

        public long GetLong(string key) => Read(key, 0L);

        public long GetLong(string key, long defaultValue) => Read(key, defaultValue);

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public bool GetBoolean(string key) => Read(key, false);

        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);

        public void PutDouble(string key, double value) => _values[key] = value;

        public double GetDouble(string key) => Read(key, 0d);

        public void PutStringArray(string key, string[] value) => _values[key] = value;

        public string[] GetStringArray(string key) => Read<string[]>(key, null);

        public void PutBundle(string key, Bundle value) => _values[key] = value;

        public void PutParcelable(string key, Java.Lang.Object value) => _values[key] = value;

        public Bundle GetBundle(string key) => Read<Bundle>(key, null);
    }
}
