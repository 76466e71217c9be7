/*
 * Gathers the game's fixed values: reel and line counts, icon IDs with their scatter and wild
 * groups, progressive IDs and thresholds, and state names. It also holds bug colour and jackpot
 * lookups that share keys, and the icon pack layouts used elsewhere in the game.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot205.Bugs;

namespace TelmeRia.Slot.Slot.Slot205
{
    internal static class Slot205Constants
    {
        public const int ReelCount = 5;
        public const int LineCount = 4;

        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int BigFrogIconId = 3;
        public const int SuperScatterId = 16;
        public const int UltraScatterId = 17;
        public const int FinalScatterId = 18;
        public const int Scatter4IconId = 22;
        public const int SingleWildIconId = 23;

        /// <summary>
        /// The scatter selector swaps Scatter4IconId in the view reels for the Super, Ultra or
        /// Final scatter ID.
        /// </summary>
        public static readonly List<int> ScatterIconIds = new List<int>
        {
            ScatterIconId,
            SuperScatterId,
            UltraScatterId,
            FinalScatterId,
            19,
            20,
            21,
            Scatter4IconId
        };

        /// <summary>
        /// The nudging generator collapses any of these IDs to SingleWildIconId. The slot params
        /// build super symbols from every member except 23.
        /// </summary>
        public static readonly List<int> WildIconIds = new List<int>
        {
            WildIconId,
            12,
            13,
            14,
            15,
            SingleWildIconId
        };

        public const int SpinTurnoverCount = 0;
        public const int MaxFeatureTriggerCount = 5;

        /// <summary>
        /// Keys 100 and 200 share red. Keys 2, 3 and 5 have colours but no JackpotIds entry.
        /// </summary>
        public static readonly IDictionary<int, string> BugColors = new Dictionary<int, string>
        {
            { 2, "bronze" },
            { 3, "silver" },
            { 5, "gold" },
            { 7, "blue" },
            { 12, "green" },
            { 25, "purple" },
            { 100, "red" },
            { 200, "red" }
        };

        /// <summary>
        /// Maps a key to a jackpot index from 0 to 3, with 100 and 200 both on index 3, which gives
        /// JackpotsCount of 4 distinct indexes.
        /// </summary>
        public static readonly IDictionary<int, int> JackpotIds = new Dictionary<int, int>
        {
            { 7, 0 },
            { 12, 1 },
            { 25, 2 },
            { 100, 3 },
            { 200, 3 }
        };

        public const int LuckyReelId = 3;
        public const int FullStackLineId = 3;
        public const int BigWinMultiplier = 2;

        /// <summary>
        /// The minor progressive (4) picks modes: a value of 5 gives Super and 10 gives Ultra. The
        /// main progressive (5) gives Final at 10 and announces final as the next mode at 9.
        /// </summary>
        public const int MainProgressiveId = 5;
        public const int MinorProgressiveId = 4;
        public const int LastProgressiveRange = 9;
        public const int SuperProgressiveValue = 5;
        public const int UltraProgressiveValue = 10;
        public const int MaximumMultiplierValue = 10;
        public const int JackpotsCount = 4;
        public const string SuperStateId = "super";
        public const string UltraStateId = "ultra";
        public const string FinalStateId = "final";

        /// <summary>
        /// Each pack covers Count rows from Start within a 4-row column. Packs 0 to 3 grow from the
        /// top, and packs 4 to 6 end at the bottom; for example, pack 5 covers rows 2 and 3.
        /// </summary>
        public static readonly IList<IconPack> IconsPack = new List<IconPack>
        {
            new IconPack {Index = 0, Start = 0, Count = 1},
            new IconPack {Index = 1, Start = 0, Count = 2},
            new IconPack {Index = 2, Start = 0, Count = 3},
            new IconPack {Index = 3, Start = 0, Count = 4},
            new IconPack {Index = 4, Start = 1, Count = 3},
            new IconPack {Index = 5, Start = 2, Count = 2},
            new IconPack {Index = 6, Start = 3, Count = 1}
        };
    }
}
