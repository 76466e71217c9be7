/*
 * Wraps the default icon enumeration and turns every icon id from 28 to 37 into 38, values equal
 * to Slot147Helper's mystery symbol start, end and fake ids.
 */
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot147
{
    internal class Slot147IconEnumerator : DefaultIconEnumerator
    {
        public Slot147IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var iconIndex = base.GetNext(reelIndex, enumerationIndex);

            if (iconIndex >= 28 && 
                iconIndex <= 37)
            {
                return 38;
            }

            return iconIndex;
        }
    }
}
