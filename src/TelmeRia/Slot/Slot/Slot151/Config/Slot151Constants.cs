/*
 * Icon ids and string keys for this slot; Slot151Params builds its scatter and wild icon lists
 * from these ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot151.Config
{
    public static class Slot151Constants
    {
        public const int ScatterIconDefaultId = 1;
        public const int ScatterIconJackpotId = 23;
        public const int ScatterBustedDefaultId = 22;
        public const int ScatterBustedJackpotId = 36;

        public const int WildIconDefaultId = 2;
        public const int WildIconJackpotId = 24;
        public const int WildIconMysteryId = 48;
        /// <summary>
        /// Range(14, 8) yields ids 14 through 21, and Range(51, 12) below yields 51 through 62.
        /// Both are static readonly lists built once.
        /// </summary>
        public static readonly IList<int> WildIconDefaultIds = Enumerable.Range(14, 8).ToList();
        public static readonly IList<int> WildIconMultiplyingIds = Enumerable.Range(51, 12).ToList();
        
        public const string MultiplierPanel = "freeSpinsPanel";
        public const string MultiplierLabel = "multiplierLabel";
        public const string PanelHiddenState = "hidden";
    }
}
