/*
 * Lists which of the first five reels lack that reel's logo icon, whose id is the reel index plus
 * 10; for example, reel 2 looks for id 12.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot118
{
    /// <summary>
    /// <para>Logo anticipation for reels 0, 1, 2, 3 and 4</para>
    /// </summary>
    internal class Slot118LogoAnticipationHelper
    {
        protected const int ReelWithLogoCount = 5;
        protected const int MiniSlotIconIdCorrection = 10;

        /// <summary>
        /// viewReels must hold at least five reels, or the indexer throws for the missing reel.
        /// </summary>
        public virtual List<int> GetReelsWithoutMiniSlots(List<List<int>> viewReels)
        {
            var logoAnticipatedReelIndexes = new List<int>();
            for (var reelIndex = 0; reelIndex < ReelWithLogoCount; reelIndex++)
            {
                var logoId = reelIndex + MiniSlotIconIdCorrection;
                if (!viewReels[reelIndex].Contains(logoId))
                {
                    logoAnticipatedReelIndexes.Add(reelIndex);
                }
            }
            return logoAnticipatedReelIndexes;
        }
    }
}
