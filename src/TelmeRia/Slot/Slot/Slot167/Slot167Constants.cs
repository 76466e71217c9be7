/*
 * Holds the layout numbers and icon id tables for one slot. The grid is 5 reels by 4 lines. There
 * is one regular engine at index 0 and one 1x1 scatter engine per cell starting at index 1, so
 * EngineCount is 5 * 4 + 1 = 21.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot167
{
    internal static class Slot167Constants
    {
        public const int
            JackpotCount                  = 3,
            JackpotWinAnimationTime       = 1500,
            JackpotWinAdditionalWaitTime  = 500,
            GrandJackpotIconId            = 3,
            ReelCount                     = 5,
            LineCount                     = 4,
            SingleEngineReelCount         = 1,
            SingleEngineLineCount         = 1,
            EngineCount                   = ReelCount * LineCount + 1,
            RegularEngineIndex            = 0,
            ScatterEngineStartIndex       = 1,
            WildIconId                    = 2,
            FeatureSpinBaseWaitTime       = 500,
            ScatterIconSubstitutionStartIndex = 30,
            LandingIconsStartIndex            = 40,
            SlotWinLinesCount                 = 50,
            FeaturedSpinStartAnimationDelay   = 600,
            FreeSpinCountShowDuration         = 1300,
            FreeSpinsCountingStartDelay       = 1000,
            RegularSlotMode           = 0,
            ScatterSlotMode           = 1;

        public const string SlotObjectNamePattern = "slot_{0}";

        /// <summary>
        /// Static fields initialize in text order, so ScatterIconIds must stay above the tables
        /// built from it. Its ids are 1 and 14 through 22, ten in all.
        /// </summary>
        public static readonly int[] ScatterIconIds = new[] { 1 }.Concat(Enumerable.Range(14, 9)).ToArray();
        public static readonly int[] JackpotIconIds = { 3, 4, 5 };
        public static readonly List<int> FeaturedScatterIconIds = Enumerable.Range(0, ScatterIconIds.Length)
            .Select(index => ScatterIconSubstitutionStartIndex + index).ToList();
        /// <summary>
        /// Maps each scatter id to a featured id by position: 1 maps to 30, 14 maps to 31, and so
        /// on up to 22, which maps to 39.
        /// </summary>
        public static readonly Dictionary<int, int> ScatterSubstitutionIcons = Enumerable.Range(0, ScatterIconIds.Length)
            .ToDictionary(index => ScatterIconIds[index], index => FeaturedScatterIconIds[index]);
        /// <summary>
        /// Maps the featured ids 30 to 39 onto the landing ids 40 to 49, in the same order.
        /// </summary>
        public static readonly Dictionary<int, int> LandingSubstitutionIcons = Enumerable.Range(0, ScatterIconIds.Length)
            .ToDictionary(index => FeaturedScatterIconIds[index], index => LandingIconsStartIndex + index);
    }
}
