/*
 * Builds a grid of random icon ids: one list per reel, each holding lineCount values drawn between
 * the range's Min (inclusive) and Max (exclusive).
 */
using System.Collections.Generic;
using System;

namespace TelmeRia.Slot.Slot.Slot277.Icons
{
    public class Slot277ReelSetRangeRandomizer
    {
        public List<List<int>> RandomReelSet(int lineCount, int reelCount, TelmeRia.Range iconsRange)
        {
            // A fresh generator is created on each call.
            var random = new Random();
            var list = new List<List<int>>();
            for (var i = 0; i < reelCount; ++i)
            {
                list.Add(new List<int>(lineCount));
                for (var j = 0; j < lineCount; ++j)
                {
                    // Example: Min 2 and Max 6 give ids 2 to 5, and Max itself never appears. Min
                    // equal to Max always yields Min, and Max below Min makes Random.Next throw
                    // ArgumentOutOfRangeException.
                    list[i].Add(random.Next(iconsRange.Min, iconsRange.Max));
                }
            }

            return list;
        }
    }
}
