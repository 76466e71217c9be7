/*
 * Turns reels given reel by reel into rows, result[row][reel] = reels[reel][row], cut to the
 * shortest reel: {{1,2,3},{4,5}} becomes {{1,4},{2,5}}. An empty reels array makes Min throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.SlotCommon
{
    internal class DefaultConfigReelsPreparer : IConfigReelsPreparer
    {
        public List<List<int>> PrepareReels(int[][] reels, IGraphicsSlotParams slotParams)
        {
            return TransformSpinnedReels(reels);
        }

        protected List<List<int>> TransformSpinnedReels(int[][] reels)
        {
            List<List<int>> result = new List<List<int>>();
            int minReelLength = reels.Min(x => x.Length);
            for (int i = 0; i < minReelLength; ++i)
            {
                result.Add(reels.Select(x => x[i]).ToList());
            }

            return result;
        }
    }
}
