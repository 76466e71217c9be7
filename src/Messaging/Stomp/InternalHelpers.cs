using System;
using System.Collections.Generic;

namespace Messaging.Stomp
{
    internal static class InternalHelpers
    {
        /// <summary>
        /// Swaps keys and values; a value that occurs twice throws.
        /// </summary>
        public static IReadOnlyDictionary<TValue, TKey> GetReverseLookupDictionary<TKey, TValue>(IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            var reverse = new Dictionary<TValue, TKey>();
            foreach (var pair in dictionary)
                reverse.Add(pair.Value, pair.Key);
            return reverse;
        }

        /// <summary>
        /// Index of the first occurrence of needle, counted from the start of haystack's array
        /// segment, or -1.
        /// </summary>
        public static int FindSubarray<T>(ArraySegment<T> haystack, ArraySegment<T> needle) where T : IEquatable<T>
        {
            for (var i = 0; i <= haystack.Count - needle.Count; i++)
            {
                var j = 0;
                while (j < needle.Count && haystack.Array[haystack.Offset + i + j].Equals(needle.Array[needle.Offset + j]))
                    j++;
                if (j == needle.Count)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// The parts between the items that match, empty parts included; the matching items are
        /// left out.
        /// </summary>
        public static IEnumerable<ArraySegment<T>> SplitArrayByPredicate<T>(ArraySegment<T> array, Predicate<T> isSeparator)
        {
            var start = array.Offset;
            var end = array.Offset + array.Count;
            for (var i = array.Offset; i < end; i++)
            {
                if (!isSeparator(array.Array[i]))
                    continue;
                yield return new ArraySegment<T>(array.Array, start, i - start);
                start = i + 1;
            }

            yield return new ArraySegment<T>(array.Array, start, end - start);
        }

        public static string MakeString(ArraySegment<char> chars)
        {
            return new string(chars.Array, chars.Offset, chars.Count);
        }
    }
}
