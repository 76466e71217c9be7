/*
 * Counts how many quick-hit symbols the visible reels show and decides whether that count wins a
 * jackpot.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal static class Slot150Helper
    {
        /// <summary>
        /// The quick-hit symbol counted here and animated by Slot150QuickHitFeatureAnimator.
        /// </summary>
        public const int QuickHitFeatureIconId = 9;

        public static int CalculateIconsCount(List<List<int>> viewReels)
        {
            // Flattens every reel into one sequence, so symbols on all reels count together.
            return viewReels.SelectMany(item => item).Count(item => item == QuickHitFeatureIconId);
        }

        public static bool IsJackpotWin(int itemsCount)
        {
            // Five or more symbols win. For example, a count of 4 returns false and a count of 6
            // returns true.
            return itemsCount >= 5;
        }
    }
}
