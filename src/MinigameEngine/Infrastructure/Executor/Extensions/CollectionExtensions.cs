/*
 * Index lookup that falls back to the first element, or to the default value for an empty list,
 * when the index is at or past the end.
 */
using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class CollectionExtensions
    {
        public static T GetValueByIndex<T>(this IReadOnlyList<T> collection, int index)
        {
            return index < collection.Count ? collection[index] : collection.FirstOrDefault();
        }
    }
}
