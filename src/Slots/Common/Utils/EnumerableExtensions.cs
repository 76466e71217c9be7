using System.Collections.Generic;
using System.Linq;

namespace Slots.Common.Utils
{
    public static class EnumerableExtensions
    {
        /// <summary>Whether the two sequences have an item in common; false when either is null.</summary>
        public static bool HasIntersection(this IEnumerable<int> first, IEnumerable<int> second)
        {
            return first != null && second != null && first.Intersect(second).Any();
        }
    }
}
