/*
 * Pure helpers for the expandable reel layout: they check whether the hidden top rows hold real
 * icons, count how many rows each reel must show, and turn those counts into per-reel screen
 * positions.
 */
using Monosyne;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelOperation : IExpandableReelOperation
    {
        /// <summary>
        /// Returns true as soon as any reel has a non-fake icon among its first disableLine rows.
        /// Returns false when all of those cells hold fakeIconId, when viewReels is empty, or when
        /// disableLine is zero or less.
        /// </summary>
        public bool IsFeatureEnable(List<List<int>> viewReels, int fakeIconId, int disableLine)
        {
            for (int indexX = 0; indexX < viewReels.Count; indexX++)
            {
                for (int indexY = 0; indexY < disableLine; indexY++)
                {
                    if (viewReels[indexX][indexY] != fakeIconId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each reel starts at disableLine visible rows and gains one per non-fake icon in rows 0
        /// to disableLine-1. For example, disableLine 3 and a reel beginning [fake, 7, 9] gives 3 +
        /// 2 = 5.
        /// </summary>
        public Dictionary<int, int> ReelFormat(List<List<int>> viewReels, int fakeIconId, int disableLine)
        {
            Dictionary<int, int> reelsFormat = new Dictionary<int, int>();
            for (int indexX = 0; indexX < viewReels.Count; indexX++)
            {
                var visibleValueReel = disableLine;
                for (int indexY = disableLine - 1; indexY >= 0; indexY--)
                {
                    if (viewReels[indexX][indexY] != fakeIconId)
                    {
                        visibleValueReel++;
                    }
                }

                reelsFormat.Add(indexX, visibleValueReel);
            }
            return reelsFormat;
        }

        /// <summary>
        /// Reads keys 0 to Count-1, so visibleIndexes must have contiguous keys from zero. Example:
        /// sloLines 8, visible 5, symbol height 100, offset 10 gives y = 3*100 - 10 = 290.
        /// </summary>
        public Dictionary<int, Vector2D> ChangeVisibleEntities(Dictionary<int, int> visibleIndexes, int sloLines, Vector2D symbolSize, int offset = 0)
        {
            Dictionary<int, Vector2D> result = new Dictionary<int, Vector2D>();
            for (var index = 0; index < visibleIndexes.Count; index++)
            {
                var position = new Vector2D(index * symbolSize.X, (sloLines - visibleIndexes[index]) * symbolSize.Y - offset);
                result.Add(index, position);
            }
            return result;
        }
    }
}
