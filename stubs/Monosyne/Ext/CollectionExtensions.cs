// Stand-in for the engine's collection helpers (Monosyne.Ext).
using System.Collections.Generic;
using System.Linq;

namespace Monosyne.Ext
{
    public static class CollectionExtensions
    {
        /// <summary>True for null or a sequence with no items.</summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary>The value under the key, or the type's default when the key is absent.</summary>
        public static TValue GetWithDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default;
        }

        /// <summary>The items at the indexes, in the order of the indexes.</summary>
        public static IList<T> GetItemsByIndex<T>(this IList<T> items, IEnumerable<int> indexes)
        {
            return indexes.Select(index => items[index]).ToList();
        }

        /// <summary>The sequence itself when it is a list already, else its items in a new list.</summary>
        public static List<T> ToListOrSelf<T>(this IEnumerable<T> items)
        {
            return items as List<T> ?? items.ToList();
        }

        /// <summary>The index of the last item that matches, or -1 when none does.</summary>
        public static int LastIndexOf<T>(this IList<T> items, System.Func<T, bool> predicate)
        {
            for (var i = items.Count - 1; i >= 0; i--)
            {
                if (predicate(items[i]))
                    return i;
            }

            return -1;
        }
    }
}
