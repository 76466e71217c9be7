/*
 * Holds the icon indexes and timing values for one slot. It also maps each free-spins nudging icon
 * to the icon drawn in its place: callers pass a drawn icon id to GetSubstituteId and draw the id
 * it returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot124
{
    public class Slot124Constants
    {
        public const float AccelerationTime = 30;
        public const int BonusIconIndex = 0;
        public const int ScatterIconIndex = 1;
        public const int OrdinaryNudgingIconIndex = 2;
        public const int FreeSpinsNudgingIconX2Index = 14;
        public const int FreeSpinsNudgingIconX3Index = 15;
        public const int FreeSpinsNudgingIconX4Index = 16;
        public const int FreeSpinsSubstituteNudgingIconX2Index = 17;
        public const int FreeSpinsSubstituteNudgingIconX3Index = 18;
        public const int FreeSpinsSubstituteNudgingIconX4Index = 19;

        public static readonly IList<int> ScatterIconList = new List<int> { BonusIconIndex, ScatterIconIndex };
        /// <summary>
        /// Range(14, 6) yields 14 through 19, so this list covers the three free-spins nudging
        /// icons and their three substitutes.
        /// </summary>
        public static readonly IList<int> FreeSpinsNudgingList = Enumerable.Range(14, 6).ToList();

        private static readonly Dictionary<int, int> SubstituteWildIcons = new Dictionary<int, int>
        {
            { FreeSpinsNudgingIconX2Index, FreeSpinsSubstituteNudgingIconX2Index },
            { FreeSpinsNudgingIconX3Index, FreeSpinsSubstituteNudgingIconX3Index },
            { FreeSpinsNudgingIconX4Index, FreeSpinsSubstituteNudgingIconX4Index },
        };

        public static int GetSubstituteId(int drawId)
        {
            // Any id not in the table falls back to OrdinaryNudgingIconIndex, and that includes
            // the substitutes 17 to 19 themselves. For example, 15 gives 18, while 3 gives 2.
            return SubstituteWildIcons.TryGetValue(drawId, out var icon) ? icon : OrdinaryNudgingIconIndex;
        }
    }
}
