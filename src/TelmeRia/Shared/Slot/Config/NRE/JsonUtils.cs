using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Shared.Slot.Config.NRE
{
    /// <summary>
    /// Reads the values of a game config from its JSON object. Keys are matched exactly, case
    /// included; a key that is missing or holds null gives the default the caller passes.
    /// </summary>
    public static class JsonUtils
    {
        public static int ReadInt(this JObject json, string key, int defaultValue)
        {
            var token = Find(json, key);
            return token == null ? defaultValue : token.Value<int>();
        }

        public static float ReadFloat(this JObject json, string key, float defaultValue)
        {
            var token = Find(json, key);
            return token == null ? defaultValue : token.Value<float>();
        }

        public static T[] ReadArray<T>(this JObject json, string key, T[] defaultValue = null)
        {
            var token = Find(json, key);
            return token == null ? defaultValue : token.ToObject<T[]>();
        }

        /// <summary>
        /// The factory runs only when the key is missing, so every such read gets its own array.
        /// </summary>
        public static T[] ReadArray<T>(this JObject json, string key, Func<T[]> defaultValue)
        {
            var token = Find(json, key);
            return token == null ? defaultValue() : token.ToObject<T[]>();
        }

        public static Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>(this JObject json, string key, Dictionary<TKey, TValue> defaultValue = null)
        {
            var token = Find(json, key);
            return token == null ? defaultValue : token.ToObject<Dictionary<TKey, TValue>>();
        }

        /// <summary>
        /// The factory runs only when the key is missing, so a section left out of the JSON gets a
        /// fresh default object.
        /// </summary>
        public static T ReadObject<T>(this JObject json, string key, Func<T> defaultValue)
        {
            var token = Find(json, key);
            return token == null ? defaultValue() : token.ToObject<T>();
        }

        private static JToken Find(JObject json, string key)
        {
            if (!json.TryGetValue(key, StringComparison.Ordinal, out var token) || token.Type == JTokenType.Null)
                return null;
            return token;
        }
    }
}
