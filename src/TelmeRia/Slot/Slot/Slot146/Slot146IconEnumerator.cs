/*
 * Icon source for the reels that keeps FakeIconId off screen. The initial reels, and each icon the
 * base enumerator later returns, pass through CorrectIconId, which swaps that id for a random one.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146IconEnumerator : DefaultIconEnumerator
    {
        public Slot146IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            for (var i = 0; i < initialReels.Count; i++)
            {
                // Replaces each inner list inside the caller's outer list, so after this call the
                // caller's initialReels holds the corrected ids too.
                initialReels[i] = initialReels[i].Select(CorrectIconId).ToList();
            }
            base.SetInitialReels(initialReels);
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            return CorrectIconId(base.GetNext(reelIndex, enumerationIndex));
        }

        private int CorrectIconId(int index)
        {
            if (index == Slot146Constants.FakeIconId)
            {
                // A new id is drawn on every call, so each fake icon gets its own independent
                // replacement.
                index = RandomUtils.Next(Slot146Constants.MinChangeIconId, Slot146Constants.FakeIconId - 1);
            }
            return index;
        }
    }
}
