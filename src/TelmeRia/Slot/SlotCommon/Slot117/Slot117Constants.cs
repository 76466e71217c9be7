/*
 * Shared numeric ids, state and element names, and index lists for one slot's code, set at compile
 * time or type initialization. Patterns containing {0} carry a single format placeholder.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot117
{
    internal class Slot117Constants
    {
        public const int SCATTER_ICON_INDEX = 1;
        public const int REEL_SPECIFIC_INDEX = 2;
        public const int LINES_COUNT = 3;
        public const int LADY_SAM_ITEMS_COUNT = 5;
        public const int SCATTER_PAY_MINI_GAME_ID = 15;
        public const int SUBSTITUTE_ICON_GIRL_ID = 16;
        public const int PROGRESSIVE_ICON_GIRL_ID = 17;
        public const int LIPS_ICON_ID = 29;
        public const int MIN_RANDOM_WILD_ICON_ID = 18;
        public const int MAX_RANDOM_WILD_ICON_ID = 26;
        public const int RANDOM_WILD_CORRECTION_COEFFICIENT = 15;
        public const int LADY_SAM_EXPANDED_WILD_ICON_ID = 14;

        public const string WILD_PATTERN = "wild{0}";
        public const string COLLAPSE_PATTERN = "collapse_{0}";
        public const string STARS_PATTERN = "stars";
        public const string LAND_PATTERN = "land";
        public const string CYCLE_PATTERN = "cycle";
        public const string LIPS_PATTERN = "lips";
        public const string TRANSFORM_PATTERN = "transform";
        public const string EMPTY_PATTERN = "empty";
        public const string DEFAULT_PATTERN = "default";
        public const string SHOW_PATTERN = "show";

        public const string ELEMENT_NAME_PATTERN = "ElementName";
        public const string ITEM_VALUE_PATTERN = "ItemValue";

        /// <summary>
        /// readonly fixes the array reference, not its elements.
        /// </summary>
        public static readonly int[] LOW_ICONS = new[]
        {
            8,
            9,
            10,
            11
        };

        /// <summary>
        /// readonly only prevents reassignment; any caller can still change the list's contents.
        /// </summary>
        public static readonly List<int> WOF_LADY_INDEXES = new List<int> { 1, 15, 28 };        
        /// <summary>
        /// These lists can also be reassigned, and every user of the class shares the same
        /// instances, so any change is seen everywhere.
        /// </summary>
        public static List<int> WildReelsIndexes = new List<int> { 1, 2, 3 };
        public static List<int> UpperOrderedIcons = new List<int> { 0, 1, 14, 16, 17 };
        public static List<int> ProgressIcons = new List<int>() { 12, 17 };
        public static List<int> MiniGameIds = new List<int> { 15, 28, 1 };
    }
}
