using System;
using System.Collections.Generic;

namespace Slots.Common.Utils
{
    /// <summary>
    /// Sequence helpers the framework's LINQ lacks.
    /// </summary>
    public static class MoreLinqEnumerableExt
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>The action also gets the item's position, counted from 0.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in source)
            {
                action(item, index++);
            }
        }

        public static List<TResult> ToConvertedList<T, TResult>(this IEnumerable<T> source, Func<T, TResult> convert)
        {
            var result = new List<TResult>();
            foreach (var item in source)
            {
                result.Add(convert(item));
            }

            return result;
        }

        /// <summary>The first item that matches, or the default when there is none or the sequence is null.</summary>
        public static T SafeGetFirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            if (source == null)
            {
                return default(T);
            }
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            return default(T);
        }

        /// <summary>The position of the first item that matches, or -1.</summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>The positions of all the items that match, in order.</summary>
        public static List<int> FindAllIndexesOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var indexes = new List<int>();
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    indexes.Add(index);
                }

                index++;
            }

            return indexes;
        }
    }
}
