/*
 * Icon index constants for this slot: ordinary icons, the short reels, scatter and wild indexes,
 * girl icons and two offsets.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyConstats
    {
        /// <summary>
        /// Range(6, 9) produces the nine values 6 through 14.
        /// </summary>
        public static readonly List<int> ORDINARY_ICONS = Enumerable.Range(6, 9).ToList();

        public static readonly int[] SHORT_REELS = new int[] { 0, 1, 2 };

        public const int SCATTER_INDEX = 1;
        public const int FRESPINS_WILD_INDEX = 15;
        public const int MAX_ICON_INDEX = 25;
        public const int ORDINARY_WILD_INDEX = 2;

        public static readonly List<int> GIRL_INDEXES = new List<int>() { 3, 4, 5 };
        public const int OFFSET_SHORT_REEL = 4;
        public const int OFFSET_GIRL_ICON = 20;
    }
}
