/*
 * Holds the fixed icon ids, the wheel sector layout and the minigame groupings that the other slot
 * 134 classes look up.
 */
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot134
{
    public static class Slot134Constants
    {
        public const string TextHolder = "text";
        
        public static readonly Vector2D IPadPositionCorrection = new Vector2D(52, 28);
        
        public const int JackpotsCount = 5;
        public const int UndefinedFreeSpinsModeId = -1;
    
        public const int BonusIconId = 0;
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        /// <summary>
        /// Together with LowIconsCount, this gives the range that random low icons are drawn from:
        /// 7 ids starting at 6.
        /// </summary>
        public const int StartLowIconId = 6;
        public const int LowIconsCount = 7;
        public const int JackpotIconId = 13;
        public const int WheelOfFortuneIconId = 18;
        public const int CollectableIconId = 20;
        public const int CollectablePayIconId = 21;
        public const int WildStuckIconId = 35;
        public const int CollectableStuckIconId = 36;
        public const int CheatX2IconId = 38;
        public const int CheatStickyWildIconId = 39;
        public const int CheatCollectableIconId = 40;

        /// <summary>
        /// Any id in this list is swapped for a random low icon before it is drawn as initial reels
        /// or used as win tapes. The nearby comment in the icon enumerator says these icons never
        /// land.
        /// </summary>
        public static readonly IList<int> ServerFakeIcons = new[]
        {
            14,
            22,
            41,
            42,
            43,
            44,
            45,
            46,
            47,
            48
        };

        /// <summary>
        /// Sector indexes in the lists below run from 0 to 15.
        /// </summary>
        public const int SectorsCount = 16;
        public const int WildRegularSpinIconId = 15;
        public const int WildIconX2Id = 16;
        public const int WildIconX3Id = 17;
        public const int WildSubstituteIconX2Id = 23;
        public const int WildSubstituteIconX3Id = 24;

        /// <summary>
        /// The even sectors are the coin sectors, and Slot134Helper.IsCoinsMinigame checks an id
        /// against this list.
        /// </summary>
        public static readonly IList<int> CoinsPositions = new[]
        {
            0,
            2,
            4,
            6,
            8,
            10,
            12,
            14
        };

        /// <summary>
        /// The odd sectors come in pairs eight apart: x2 at 7 and 15, x3 at 3 and 11, sticky wilds
        /// at 5 and 13, collectables at 1 and 9. With the coin list, they cover all 16 sectors once
        /// each.
        /// </summary>
        public static readonly IList<int> FreeSpinsX2Positions = new[]{7, 15};
        public static readonly IList<int> FreeSpinsX3Positions = new[]{3, 11};
        public static readonly IList<int> FreeSpinsStikyWildsPositions = new[]{5, 13};
        public static readonly IList<int> FreeSpinsCollectablePositions = new[]{1, 9};

        /// <summary>
        /// Puts the wheel icon together with the three cheat icon ids.
        /// </summary>
        public static readonly List<int> Minigames = new List<int>
        {
            WheelOfFortuneIconId,
            CheatX2IconId,
            CheatStickyWildIconId,
            CheatCollectableIconId
        };
    }
}
