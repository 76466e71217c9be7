/*
 * Groups the icon ids, reel-engine indices and reel geometry for Slot143 as constants and shared
 * read-only lists. The id lists combine the single constants so callers can test membership for
 * wilds, expanded wilds, scatters and free-spin nudging without repeating ids. The two height
 * lists give the visible rows for each reel, rising from 2 to 7 in the base game and falling from
 * 7 to 2 in free spins; MaxReelHeight equals their largest entry.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot143
{
    class Slot143Constants
    {
        public const int AccelerationTime = 30;
        public const int MaxReelHeight = 7;
        public const int MaxExpandedWildPerReel = 1;
        public const int StandardWildId = 2;
        public const int BaseReelEngineId = 0;
        public const int FsReelEngineId = 1;
        public const int ScatterId = 1;
        public const int FsScatterId = 19;
        public const int FsExpandedWildId = 13;
        public const int RegularSpinExpandedWildId = 14;
        public const int FsTopThor = 17;
        public const int FsBottomThor = 18;
        public const int BaseGameTopThor = 15;
        public const int BaseGameBottomThor = 16;

        public static readonly List<int> WildReels = new List<int> { 0, 1, 2, 3, 4, 5 };
        public static readonly List<int> FsNudgingIcons = new List<int> { FsExpandedWildId, FsTopThor, FsBottomThor };
        public static readonly List<int> WildIds = new List<int> { StandardWildId, FsExpandedWildId, RegularSpinExpandedWildId, FsTopThor, FsBottomThor, BaseGameTopThor, BaseGameBottomThor };
        public static readonly List<int> ExpandedWildIds = new List<int> { FsExpandedWildId, RegularSpinExpandedWildId, FsTopThor, FsBottomThor };
        public static readonly List<int> ScatterIds = new List<int> { ScatterId, FsScatterId };
        /// <summary>
        /// Six entries, one per reel, matching the six reel indices listed in WildReels.
        /// </summary>
        public static readonly List<int> BaseGameReelsColumnsHeight = new List<int> { 2, 3, 4, 5, 6, 7 };
        public static readonly List<int> FsReelsColumnsHeight = new List<int> { 7, 6, 5, 4, 3, 2 };
    }
}
