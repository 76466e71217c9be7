/*
 * Integer range that includes both ends, with a membership test and expansion to a list or array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia
{
    public class Range
    {
        public int Min;
        public int Max;

        public Range(int min = 0, int max = 0)
        {
            Min = min;
            Max = max;
        }

        public bool Contains(int num)
        {
            return num >= Min && num <= Max;
        }

        public List<int> ToList()
        {
            // Both ends are included: Min 2 and Max 5 give count 4, so [2, 3, 4, 5]; Max one below
            // Min gives an empty list, and a lower Max makes Enumerable.Range throw
            // ArgumentOutOfRangeException.
            return Enumerable.Range(Min, Max - Min + 1).ToList();
        }

        public int[] ToArray()
        {
            return ToList().ToArray();
        }
    }
}
