/*
 * Supplies icon ids to a reel engine while it spins, one per reel and enumeration step. A step
 * found in the reel's mapped win indexes returns a win-tape icon: the regular engine takes the
 * matching entry, and any other engine takes the reel's first entry. Every other step cycles
 * through the spun reels.
 */
using System;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot167
{
    internal class Slot167IconEnumerator : DefaultIconEnumerator
    {
        private readonly int _engineIndex;
        private readonly int _regularEngineIndex;

        public Slot167IconEnumerator(int regularEngineIndex, int engineIndex, int reelCount, int lineCount)
            : base(reelCount, lineCount)
        {
            _regularEngineIndex = regularEngineIndex;
            _engineIndex = engineIndex;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            if (spinedReels.Count > 0)
            {
                var foundWinIndex = -1;

                if (mappedWinIndex[reelIndex] != null)
                    foundWinIndex = Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);

                if (foundWinIndex != -1)
                {
                    if (_engineIndex == _regularEngineIndex)
                    {
                        return winTapes[reelIndex][foundWinIndex];
                    }

                    return winTapes[reelIndex].FirstOrDefault();
                }

                // The step wraps around the spun reel sets, so step 7 with 3 sets reads set 1. The
                // method returns 0 when nothing has been spun or when the chosen set is shorter
                // than reelIndex.
                var spinedIndex = (int)(enumerationIndex % spinedReels.Count);

                if (reelIndex < spinedReels[spinedIndex].Count)
                    return spinedReels[spinedIndex][reelIndex];
            }

            return 0;
        }
    }
}
