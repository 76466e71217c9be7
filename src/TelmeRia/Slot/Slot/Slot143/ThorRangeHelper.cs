/*
 * Computes an unsigned index range around a line's enumeration index, widened by 5 on the side
 * opposite the nudge. All arithmetic is unsigned, so a value that would fall below zero wraps
 * around.
 */
using Monosyne;
using System;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class ThorRangeHelper
    {
        const int IndexCorrection = 5;

        public Tuple<uint, uint> GetThorRange(int line, uint enumerationId, bool isNudgingReel, int nudgingDirection, int reel)
        {
            var lineEnumIndex = (enumerationId + (uint)line);

            var reelBaseIndex = (lineEnumIndex - (uint)Slot143Constants.FsReelsColumnsHeight[reel]) + 1;
            uint min;
            uint max;
            if (nudgingDirection < 0)
            {
                max = lineEnumIndex - (uint)(nudgingDirection * -1);
                min = (reelBaseIndex) - IndexCorrection;
            }
            else
            {
                // A direction of 0 also lands here, giving the range from the base to the line
                // index plus 5.
                min = reelBaseIndex + (uint)nudgingDirection;
                max = lineEnumIndex + IndexCorrection;
            }
            return new Tuple<uint, uint>(min, max);
        }

    }
}
