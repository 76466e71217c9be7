using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Core.ReelNetAPI
{
    /// <summary>
    /// Reads the features a spin response carries by their trigger type, such as "WIN_MULTIPLIER"
    /// or "AVERAGE_BET".
    /// </summary>
    public static class SpinResponseFeatureExtensions
    {
        public static bool IsFeatureExists(this SpinResponse response, string triggerType)
        {
            return response.Features != null && response.Features.Any(f => f.TriggerType == triggerType);
        }

        /// <summary>
        /// The values of every feature of the trigger type, in response order, each read as T; empty
        /// when the response has no such feature. Values the server sent as objects are read by
        /// their field names.
        /// </summary>
        public static IList<T> GetFeatureValues<T>(this SpinResponse response, string triggerType)
        {
            if (response.Features == null)
            {
                return new List<T>();
            }

            return response.Features
                .Where(f => f.TriggerType == triggerType && f.Values != null)
                .SelectMany(f => f.Values)
                .Select(ToValue<T>)
                .ToList();
        }

        /// <summary>
        /// Reads a value only from a response that has the feature; otherwise the value is the
        /// default and the result false.
        /// </summary>
        public static bool TryGetFeatureValue<T>(this SpinResponse response, string triggerType, Func<SpinResponse, T> read, out T value)
        {
            if (!response.IsFeatureExists(triggerType))
            {
                value = default(T);
                return false;
            }

            value = read(response);
            return true;
        }

        private static T ToValue<T>(object value)
        {
            if (value is T typed)
            {
                return typed;
            }

            return value == null ? default(T) : JToken.FromObject(value).ToObject<T>();
        }
    }
}
