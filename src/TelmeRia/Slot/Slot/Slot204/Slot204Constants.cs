/*
 * Holds Slot204's fixed ids and tables: regular icons 1–12, free spin engines 5–7, giant moon
 * icons 29–38, giant jackpot icons 39–41, and tables that map giant and paired ids onto regular
 * icon ids.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot204
{
    public static class Slot204Constants
    {
        public const int GiantReelEngineIndex = 5;

        public const int GiantScatterIconId = 28;
        public const int GiantWildIconId = 44;

        public static readonly IList<int> RegularIconIds = Enumerable.Range(1, 12).ToList();
        public static readonly IReadOnlyList<int> FreeSpinsEngineIndexes = new List<int> {5, 6, 7};

        public static readonly IList<int> GiantMoonIconIds = Enumerable.Range(29, 10).ToList();
        public static readonly IList<int> GiantJackpotIconIds = Enumerable.Range(39, 3).ToList();

        public static readonly Rectangle GiantReelBounds = new Rectangle(1, 0, 3, 3);

        /// <summary>
        /// Pairs giant moon ids with Slot137's moon sticky ids by position, so 29 maps to
        /// MoonStickyIconsIds[0] and 38 to [9].
        /// </summary>
        public static readonly IDictionary<int, int> MoonIconsMapping = Enumerable.Range(0, 10)
            .ToDictionary(i => GiantMoonIconIds[i], i => Slot137.Slot137Constants.MoonStickyIconsIds[i]);
        /// <summary>
        /// Copies the moon table, then adds entries through Add, so a key that repeats a moon id
        /// throws at type initialization. For example, 45 and 46 map onto 3 and 4.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, int> IconsMapping = new Dictionary<int, int>(MoonIconsMapping)
        {
            {GiantScatterIconId, 1},
            {GiantWildIconId, 2},

            {GiantJackpotIconIds[0], 23},
            {GiantJackpotIconIds[1], 24},
            {GiantJackpotIconIds[2], 25},

            {45, 3},
            {46, 4},

            {47, 5},
            {48, 6},

            {49, 7},
            {50, 8},

            {51, 9},
            {52, 10},

            {53, 11},
            {54, 12},
        };
    }
}
