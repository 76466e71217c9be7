/*
 * Fixed numbers and name lists for the Slot248 machine: reel and line counts, icon ids, jackpot
 * count and carriage count, plus string tables for jackpot names, sizes and jackpot events.
 * Everything is static, so callers read it without an instance.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot248
{
    public static class Slot248Constants
    {
        public const int RegularEngineIndex = 0;
        public const int ReelsCount = 5;
        public const int LinesCount = 3;
        public const int EmptyIconId = 0;
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int TallScatterIconId = 12;
        public const int OmelaIconId = 13;
        public const int SockStaticIconId = 14;
        public const int JackpotsCount = 5;
        public const int CarriagesCount = 11;

        /// <summary>
        /// Listed from "jp_txt_4" down to "jp_txt_0", so index 0 holds the highest suffix.
        /// </summary>
        public static List<string> JackpotNames = new List<string>
        {
            "jp_txt_4", "jp_txt_3", "jp_txt_2", "jp_txt_1", "jp_txt_0"
        };

        public static IReadOnlyList<string> AvailableSizes = new List<string>
        {
            "small", "medium", "large"
        };

        /// <summary>
        /// Five entries, matching JackpotsCount; index 0 is "mini" and index 4 is "mega".
        /// </summary>
        public static IReadOnlyList<string> JackpotEvents = new List<string>
        {
            "mini", "minor", "major", "grand", "mega"
        };
    }
}
