// Stand-in for the engine's Monosyne.Ext.Utils.RandomUtils: one shared random source.
using System;
using System.Collections.Generic;

namespace Monosyne.Ext.Utils
{
    public static class RandomUtils
    {
        private static readonly Random Random = new Random();

        public static int Next()
        {
            lock (Random)
            {
                return Random.Next();
            }
        }

        /// <summary>From 0 inclusive to max exclusive.</summary>
        public static int Next(int max)
        {
            return Next(0, max);
        }

        /// <summary>From min inclusive to max exclusive.</summary>
        public static int Next(int min, int max)
        {
            lock (Random)
            {
                return Random.Next(min, max);
            }
        }

        public static T RandomElement<T>(this IList<T> items)
        {
            return items[Next(0, items.Count)];
        }

        /// <summary>A random index into the list.</summary>
        public static int RandomIndex<T>(this IList<T> items)
        {
            return Next(0, items.Count);
        }

        /// <summary>The items once each, in a random order (a shuffled copy; the source is left as it is).</summary>
        public static IEnumerable<T> Randomize<T>(this IEnumerable<T> items)
        {
            var list = new List<T>(items);
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Next(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }

            return list;
        }
    }
}
