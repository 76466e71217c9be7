/*
 * Supplies symbols while the reels spin: winning positions take their symbols from the win tapes,
 * and the others cycle through the stored spun reel sets. Each non-winning symbol goes through the
 * denomination panel, so symbols of enabled tiers show as golden.
 */
using System;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot125
{
    class Slot125IconEnumerator : DefaultIconEnumerator
    {
        private readonly Slot125DenominationPanelComponent _denominationPanel;

        public Slot125IconEnumerator(int reelCount, int lineCount, Slot125DenominationPanelComponent denominationPanel) 
            : base(reelCount, lineCount)
        {
            _denominationPanel = denominationPanel;
        }
        
        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            // Gives 0 when no reel sets are stored yet.
            if (spinedReels.Count == 0) return 0;
            
            uint winIndex = 0;
            var tapeIndex = -1;
            // An enumeration index found in this reel's win mapping selects the matching win tape
            // entry directly.
            if (mappedWinIndex[reelIndex] != null)
            {
                tapeIndex = Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            }
            if (tapeIndex != -1) // if icon is winning
            {
                return winTapes[reelIndex][tapeIndex];
            }
            // or get non winning icons from spined reels
            winIndex = (uint) (enumerationIndex % spinedReels.Count);
            // ReelIndex > SpinedReels[winIndex].Count when featurese are on.
            if (reelIndex < spinedReels[(int)winIndex].Count)
            {
                // Example: with 3 stored sets, enumeration index 7 reads set 1. Reels past that
                // set's length give 0.
                return _denominationPanel.GetReplacedIcon(spinedReels[(int)winIndex][reelIndex]);
            }

            return 0;
        }
    }
}
