// Stands in for the Android settings file behind ISharedPreferences: it holds in memory what is committed to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public IDictionary<string, object> All
        {
            get { lock (_values) return _values.ToDictionary(p => p.Key, p => p.Value); }
        }

        public bool Contains(string key)
        {
            lock (_values) return _values.ContainsKey(key);
        }

        private T Read<T>(string key, T defValue)
        {
            lock (_values)
            {
                // A value of another kind throws InvalidCastException here, where Xamarin.Android
                // raises Java.Lang.ClassCastException.
                if (!_values.TryGetValue(key, out var value))
                    return defValue;
                // As on Android, reading a value as another kind than it was written is an error.
                if (value != null && !(value is T))
                    throw new InvalidCastException($"{key} holds {value.GetType().Name}, not {typeof(T).Name}");
                return (T) value;
            }
        }

        public string GetString(string key, string defValue) => Read(key, defValue);

        public int GetInt(string key, int defValue) => Read(key, defValue);

        public long GetLong(string key, long defValue) => Read(key, defValue);

        public float GetFloat(string key, float defValue) => Read(key, defValue);

        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private readonly HashSet<string> _removed = new HashSet<string>();
            private bool _clear;

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _removed.Remove(key);
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                _changes.Remove(key);
                _removed.Add(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            /// <summary>Clear goes first, then removals, then the values put, as Android applies them.</summary>
            public bool Commit()
            {
                lock (_owner._values)
                {
                    if (_clear)
                        _owner._values.Clear();
                    foreach (var key in _removed)
                        _owner._values.Remove(key);
                    foreach (var change in _changes)
                        _owner._values[change.Key] = change.Value;
                }
                _changes.Clear();
                _removed.Clear();
                _clear = false;
                return true;
            }

            public void Apply() => Commit();
        }
    }
}
