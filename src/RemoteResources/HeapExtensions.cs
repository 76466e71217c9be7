using System;
using System.Collections.Generic;

namespace RemoteResources
{
    public static class HeapExtensions
    {
        // we want list to make heap of ranger starting with first and ending right before past
        internal static void HeapMake<T>(this IList<T> list, int first, int past, Func<T, T, int> comparison)
        {
            var length = past - first;
            var hole = length/2;
            while (hole > 0)
            {
                --hole;
                list.HeapAdjust(first, hole, length, list[first + hole], comparison);
            }
        }

        // we want list to make heap of ranger starting with first and ending right before past
        // we assume that it is already heap other then last (past-1) element
        internal static void HeapAdd<T>(this IList<T> list, int first, int past, Func<T, T, int> comparison)
        {
            if (past - first > 1)
            {
                var bottom = past - 1;
                // Sifts the new last element up toward index 0.
                list.HeapAdd(first, bottom - first, 0, list[bottom], comparison);
            }
        }

        // we want list to remove top element of binary heap by swapping with last element and making heap again exclude last element
        internal static void HeapRemove<T>(this IList<T> list, int first, int past, Func<T, T, int> comparison)
        {
            if (past - first > 1)
            {
                var bottom = past - 1;
                var value = list[bottom];
                list[bottom] = list[first];
                // The hole at the top is filled from the children downward, then the saved last
                // value is sifted up from there.
                list.HeapAdjust(first, 0, bottom - first, value, comparison);
            }
        }

        /// <summary>
        /// Sift up: parents smaller than value move down into the hole until value fits. Stops at
        /// top.
        /// </summary>
        private static void HeapAdd<T>(this IList<T> list, int first, int hole, int top, T value, Func<T, T, int> comparison)
        {
            var parent = (hole - 1) / 2;
            while (top < hole && comparison(list[first + parent], value) < 0)
            {
                list[first + hole] = list[first + parent];
                hole = parent;
                parent = (hole - 1) / 2;
            }
            list[first + hole] = value;
        }

        private static void HeapAdjust<T>(this IList<T> list, int first, int hole, int bottom, T value, Func<T, T, int> comparison)
        {
            var top = hole;
            var right = 2 * hole + 2;
            // Moves the larger child up each step. right is the right child index, and right - 1
            // is the left.
            while (right < bottom)
            {
                if (comparison(list[first + right], list[first + (right - 1)]) < 0)
                    --right;

                list[first + hole] = list[first + right];
                hole = right;
                right = 2 * right + 2;
            }

            // A lone left child at the end of the range moves up as well.
            if (right == bottom)
            {
                list[first + hole] = list[first + (bottom - 1)];
                hole = bottom - 1;
            }
            list.HeapAdd(first, hole, top, value, comparison);
        }
    }
}
