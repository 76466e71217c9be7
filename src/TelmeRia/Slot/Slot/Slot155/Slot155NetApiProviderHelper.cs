using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot155
{
    /// <summary>
    /// State shared by the Slot155 response providers: the respin count of the last response read, and the
    /// rewrite of respin reels that keeps only the rose and jackpot sticky symbols.
    /// </summary>
    internal static class Slot155NetApiProviderHelper
    {
        public static int PreviousRespinsCount { get; set; }

        /// <summary>
        /// Every cell that holds neither a rose nor a jackpot sticky symbol becomes a random low icon, as the
        /// start-game provider does with the initial reels.
        /// </summary>
        public static void ReplaceIcons(List<List<int>> viewReels, Random random)
        {
            foreach (var reel in viewReels)
            {
                for (var j = 0; j < reel.Count; j++)
                {
                    if (!Slot155Helper.RoseStickyIconsIds.Contains(reel[j]) && !Slot155Helper.JackpotStickyIconsIds.Contains(reel[j]))
                    {
                        reel[j] = Slot155Helper.LowIcons[random.Next(Slot155Helper.LowIcons.Length)];
                    }
                }
            }
        }
    }
}
