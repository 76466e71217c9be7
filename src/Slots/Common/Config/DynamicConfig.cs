/*
 * Reads settings from one JSON document parsed once in the constructor. Each getter uses Find to
 * walk the colon-separated key through nested objects, then converts the token it reaches.
 * GetValue throws when a key is missing, GetValueSafe falls back to a default, and TryGetTimeSpan
 * builds on GetValueSafe.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Slots.Common.Config
{
    /// <summary>
    /// Settings held as a JSON object; the key "servers:api_server" is the field api_server of the
    /// object servers.
    /// </summary>
    public class DynamicConfig : IDynamicConfig
    {
        private readonly JObject _values;

        public DynamicConfig(string json)
        {
            _values = JObject.Parse(json);
        }

        public T GetValue<T>(string key)
        {
            var token = Find(key) ?? throw new KeyNotFoundException($"No setting '{key}'");
            return token.ToObject<T>();
        }

        public T GetValueSafe<T>(string key, T defaultValue = default(T))
        {
            var token = Find(key);
            // An explicit JSON null counts as missing, and a conversion failure of the caught
            // kinds also yields the default.
            if (token == null || token.Type == JTokenType.Null) return defaultValue;
            try
            {
                return token.ToObject<T>();
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException
                                      || e is Newtonsoft.Json.JsonException)
            {
                return defaultValue;
            }
        }

        public TimeSpan? TryGetTimeSpan(string key, string format)
        {
            var text = GetValueSafe<string>(key);
            return text != null && TimeSpan.TryParseExact(text, format, CultureInfo.InvariantCulture, out var value)
                ? value
                : (TimeSpan?) null;
        }

        private JToken Find(string key)
        {
            JToken token = _values;
            foreach (var part in key.Split(':'))
            {
                // A step into something that is not an object, such as an array or a string,
                // yields null. So "a:b", where "a" holds an array, counts as not found.
                token = (token as JObject)?[part];
                if (token == null) return null;
            }
            return token;
        }
    }
}
