using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Core
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the two share at least one item; false when either is null.
        /// </summary>
        public static bool HasIntersection<T>(this IEnumerable<T> items, IEnumerable<T> others)
        {
            return items != null && others != null && items.Intersect(others).Any();
        }
    }
}
