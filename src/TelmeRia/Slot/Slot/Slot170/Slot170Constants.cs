/*
 * Holds the icon ids, reel engine indexes, jackpot counts, popup state names and animation offsets
 * that the Slot170 components share.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170Constants
    {
        public const int ScatterIconId = 1;
        public const int WildIconId = 2;
        public const int StickyIconId = 3;
        public const int QuickHitIconId = 13;
        public const int StickyQuickHitIconId = 26;
        public const int TrasformedWildIconId = 25;

        public const int RegularEngineIndex = 0;
        public const int AnimEngineIndex = 5;
        public const int StartJackpotIndex = 4;

        public const int JackpotCount = 8;
        public const int SocialJackpotCount = 2;
        public const int JackpotPanelItemsCount = 10;

        public const int FakeRapidPinkPosition = 19;

        /// <summary>
        /// This expands to 21, 22, 23, 24. The sticky icon component takes the first of these, 21,
        /// to read the fast cash anticipation duration.
        /// </summary>
        public static int[] FastCashIds = Enumerable.Range(21, 4).ToArray();
        /// <summary>
        /// Static fields initialize in textual order, so FastCashIds must stay declared above this
        /// line or Concat would receive null. The result is 21, 22, 23, 24, 1, 13.
        /// </summary>
        public static int[] LandingIds = Enumerable.Concat(FastCashIds, new[] { 1, 13 }).ToArray();
        public static List<int> OrderedIcons = new List<int> { TrasformedWildIconId };

        /// <summary>
        /// Range(start, count) gives 6 through 10 here and 4 through 12 on the next line.
        /// </summary>
        public static int[] IconsForSubstituteOnFreeSpins = Enumerable.Range(6, 5).ToArray();
        public static int[] IconsForSubstituteAfterReSpin = Enumerable.Range(4, 9).ToArray();

        /// <summary>
        /// This gives ids 0 through 7. The sequence is lazy and is enumerated again on each use.
        /// </summary>
        public static readonly IEnumerable<int> JackpotRange = Enumerable.Range(0, JackpotCount);
        public const string JackpotItemIdPrefix = "jackpot_";
        public const string JackpotPopupStateName = "page";
        public const string JackpotTriggerState = "trigger";
        public const byte JackpotPopupWithFastCashWinAmountStateIndex = 1;
        public const byte JackpotPopupWithoutFastCashWinAmountStateIndex = 2;
        public static readonly List<int> ProgressiveMiniGames = Enumerable.Range(17, 4).ToList();

        public const int AnimationQuickHitTimeOffset = 300;
        public const int AnimationJackpotTimeOffset = 1500;
    }
}
