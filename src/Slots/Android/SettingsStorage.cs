/*
 * Stores settings as JSON strings in a private shared-preferences file named UserSettings, reached
 * through one lazily created shared instance. DateTime values are stored as their tick count and
 * rebuilt from it; each write is committed synchronously before the method returns.
 */
using Android.Content;

using Core.Utils;

using Newtonsoft.Json;

using Slots.Common.DeviceInfo;

namespace Slots.Android
{
    public class SettingsStorage : IKeyValueStorage
    {
        private static SettingsStorage _instance;
        private readonly ISharedPreferences _sharedPrefs;

        public static SettingsStorage GetStorage(Context context)
        {
            // The first caller's context creates the instance; contexts passed on later calls are
            // ignored.
            if (_instance == null)
            {
                _instance = new SettingsStorage(context);
            }
            return _instance;
        }

        private SettingsStorage(Context context)
        {
            _sharedPrefs = context.GetSharedPreferences("UserSettings", FileCreationMode.Private);
        }

        public T Get<T>(string key, T defaultValue = default(T))
        {
            string serializedValue = _sharedPrefs.GetString(key, null);
            // A missing key and an empty stored string both yield defaultValue.
            if (string.IsNullOrEmpty(serializedValue))
                return defaultValue;

            T result;
            if (typeof(T) == typeof(System.DateTime))
            {
                try
                {
                    // Ticks are rebuilt without a DateTimeKind, so values come back Unspecified;
                    // unreadable data falls back to defaultValue, while for other types
                    // deserialization errors reach the caller.
                    result = (T)(object)new System.DateTime(JsonConvert.DeserializeObject<long>(serializedValue));
                }
                catch (System.Exception)
                {
                    result = defaultValue;
                }
            }
            else
            {
                result = JsonConvert.DeserializeObject<T>(serializedValue);
            }
            return result;
        }

        public void Put<T>(string key, T value)
        {
            var editor = _sharedPrefs.Edit();
            string serializedValue =
                typeof(T) == typeof(System.DateTime)
                ? JsonConvert.SerializeObject(((System.DateTime)(object)value).Ticks)
                : JsonConvert.SerializeObject(value);
            editor.PutString(key, serializedValue);
            editor.Commit();
        }

        public bool Contains(string key)
        {
            return _sharedPrefs.Contains(key);
        }

        public void Remove(string key)
        {
            var editor = _sharedPrefs.Edit();
            editor.Remove(key);
            editor.Commit();
        }

        public void Clear()
        {
            var editor = _sharedPrefs.Edit();
            editor.Clear();
            editor.Commit();
        }
    }
}
