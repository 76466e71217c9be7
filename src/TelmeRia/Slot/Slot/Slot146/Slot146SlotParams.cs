/*
 * Slot 146 parameters: eight lines, V3 scenes, and its own icon enumerator.
 */
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146SlotParams : SeparatedResourceSlotParams
    {
        public Slot146SlotParams()
        {
            LineCount = 8;
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Uses the ReelCount and LineCount set on these parameters.
            return new Slot146IconEnumerator(ReelCount, LineCount);
        }
    }
}
