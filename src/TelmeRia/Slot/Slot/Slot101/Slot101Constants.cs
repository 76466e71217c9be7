/*
 * Icon ids and icon groups shared by this slot's params and enumerator; some names share a value:
 * 14 for WildMysteryIcon and MysteryCrabIcon, and 15 for StickyWildIcon and MysteryWhaleIcon.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101Constants
    {
        public const int DoubloonIcon = 13;
        public const int MysteryCrabIcon = 14;
        public const int WildMysteryIcon = 14;
        public const int StickyWildIcon = 15;
        public const int MysteryWhaleIcon = 15;
        public const int RotationFirstDoubloonIcon = 17;
        public const int RotationSecondDoubloonIcon = 18;
        public const int FreeSpinsWildWhaleIcon = 16;
        public const int FreeSpinsWildStaticIcon = 23;


        /// <summary>
        /// Range(7, 5) yields the ids 7, 8, 9, 10 and 11.
        /// </summary>
        public static readonly List<int> LowIcons = Enumerable.Range(7, 5).ToList();

        /// <summary>
        /// Holds 14 and 15; the enumerator replaces these ids on incoming reels.
        /// </summary>
        public static readonly IList<int> MysteryIconIds = new List<int> {WildMysteryIcon, MysteryWhaleIcon};
    }
}
