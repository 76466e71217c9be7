/*
 * Holds the fixed reel sizes, icon ids, engine and mode ids, progressive ids and scene and flag
 * names that the game's other code reads.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot214
{
    public static class Slot214Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 3;
        public const int RealReelCount = 10;
        public const int HalfIconsCount = 15;
        public const int IconsCount = 30;
        public const int LeftId = 0;
        public const int RightId = 1;
        public const int EmptyIconId = 16;
        public const int IreneIconId = 15;
        public const int SherlockIconId = 2;
        public const int BigIreneIconId = 22;
        public const int BigSherlockIconId = 21;
        public const int LongWildIconId = 14;
        public const int BigWildIconId = 20;
        public const int ScatterIconId = 19;
        public const int CollideIconId = 13;
        public const int BigCollideIconId = 23;
        public const int RandomWildIconId = 18;
        public const int IreneSpinsEngineId = 2;
        public const int SherlockSpinsEngineId = 3;
        public const int IreneSpinsModeId = 0;
        public const int SherlockSpinsModeId = 1;
        public const int FinalFreeSpinsModeId = 2;
        public const int InactiveIconsProgressiveId = 6;
        
        /// <summary>
        /// Enumerable.Range(24, 10) yields 24 through 33, which are the values BigIconsIds gives
        /// for keys 3 through 12.
        /// </summary>
        public static readonly List<int> BigIconIds = Enumerable.Range(24, 10).ToList();
        /// <summary>
        /// Range(3, 10) yields 3 through 12, the keys that BigIconsIds maps to 24 through 33.
        /// </summary>
        public static readonly List<int> SmallIconIds = Enumerable.Range(3, 10).ToList();
        
        /// <summary>
        /// Maps a regular icon id to its big counterpart, matching the constants above:
        /// LongWildIconId 14 maps to BigWildIconId 20, SherlockIconId 2 to 21, IreneIconId 15 to 22
        /// and CollideIconId 13 to 23.
        /// </summary>
        public static readonly IDictionary<int, int> BigIconsIds = new Dictionary<int, int>
        {
            {14, 20},
            {2, 21},
            {15, 22},
            {13, 23},
            {3, 24},
            {4, 25},
            {5, 26},
            {6, 27},
            {7, 28},
            {8, 29},
            {9, 30},
            {10, 31},
            {11, 32},
            {12, 33}
        };
        
        /// <summary>
        /// By the constants above these are CollideIconId, SherlockIconId, IreneIconId,
        /// LongWildIconId, RandomWildIconId and BigWildIconId.
        /// </summary>
        public static readonly List<int> WildIconIds = new List<int> { 13, 2, 15, 14, 18, 20 };
        public static readonly List<int> ScatterIconIds = new List<int> { 19 };
        /// <summary>
        /// Holds 13, the same id as CollideIconId.
        /// </summary>
        public static readonly List<int> ProgressiveIconIds = new List<int> { 13 };
        /// <summary>
        /// LeftProgressiveIds and RightProgressiveIds split progressive ids 0 through 5 into two
        /// groups of three.
        /// </summary>
        public static readonly List<int> LeftProgressiveIds = new List<int> { 0, 1, 2 };
        public static readonly List<int> RightProgressiveIds = new List<int> { 3, 4, 5 };
        public static readonly List<int> RegularEngineIds = new List<int> { 0, 1 };

        /// <summary>
        /// These are plain static fields, not const or readonly; "slot_2" and "slot_3" end with the
        /// same numbers as IreneSpinsEngineId and SherlockSpinsEngineId.
        /// </summary>
        public static string IreneSpinsSceneId = "slot_2";
        public static string SherlockSpinsSceneId = "slot_3";
        public static string RandomWildActive = "RandomWildActive";
        public static string WalkingWildActive = "WalkingWildActive";
    }
}
