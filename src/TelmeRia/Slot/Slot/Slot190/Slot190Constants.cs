/*
 * Holds the fixed icon ids, engine indexes, slot modes, shake settings and lookup tables shared by
 * the Slot190 components.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot190
{
    public class Slot190Constants
    {
        public const int MinigameScatterIcon = 17;
        public const int RegularEngineIndex = 0;
        public const int RegularSlotMode = 0;
        public const int RespinSlotMode = 1;

        /// <summary>
        /// Contains icon 1 plus the minigame scatter icon 17.
        /// </summary>
        public static readonly IList<int> ScatterIcons = new List<int> { 1, MinigameScatterIcon };
        public static readonly IReadOnlyList<int> RespinEngineIndexes = new List<int> { 1, 2, 3 };
        public const int MaxBaseReSpinCount = 5;
        /// <summary>
        /// Enumerable.Range(1, 11) yields the eleven ids 1 through 11 inclusive.
        /// </summary>
        public static readonly IList<int> RegularIconIds = Enumerable.Range(1, 11).ToList();
        public const int RegularBonusIconId = 0;

        public const int FreeSpinsNudgingIconIndex = 14;
        public const int RegularWildIconIndex = 15;
        public const int RespinEmptyIconId = 16;
        public const int StickyDynamiteIconId = 18;

        /// <summary>
        /// Maps a landed scatter count to free spins: 3 gives 10, 4 gives 15 and 5 gives 25. Other
        /// counts have no entry, so an indexer lookup with them throws KeyNotFoundException.
        /// </summary>
        public static readonly IDictionary<int, int> ScatterCountToFreeSpins = new Dictionary<int, int> {{ 3, 10 }, { 4, 15 }, { 5, 25 }};
        /// <summary>
        /// The same scatter counts mapped to respins: 3 gives 5, 4 gives 7 and 5 gives 10.
        /// </summary>
        public static readonly IDictionary<int, int> ScatterCountToRespins = new Dictionary<int, int> {{ 3, 5 }, { 4, 7 }, { 5, 10 }};

        public const int SlotShakeFrequency = 20;
        public const int SlotShakeTime = 750;
        public const int SlotShakeMaxOffset = 5;

        /// <summary>
        /// Maps ids 5, 6 and 7 to levels 1, 2 and 3.
        /// </summary>
        public static readonly IDictionary<int, int> ProgressiveIdToLevel = new Dictionary<int, int> { { 5, 1 }, { 6, 2 }, { 7, 3 }, };

        public static readonly IList<int> ProgressBonusIds = new List<int>() { 18, 19, 20 };
        public const int RespinBonusId = 0;

        /// <summary>
        /// Refers to two constants declared below it. Since they are const, their values are fixed
        /// at compile time, so this static list gets 12 and 13 whatever the declaration order.
        /// </summary>
        public static readonly IList<int> DynamiteIcons = new List<int>() { RegularDynamiteIconId, ProgressiveDynamiteIconId };
        public const int RegularDynamiteIconId = 12;
        public const int ProgressiveDynamiteIconId = 13;
    }
}
