/*
 * Sets Slot185's LineCount to 3 and its scene version to V3. It also supplies the wild-replacing
 * icon enumerator, built from ReelCount and LineCount.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot185
{
    internal class Slot185SlotParams : SeparatedResourceSlotParams
    {
        public Slot185SlotParams()
        {
            LineCount = 3;
            SceneVersion = SceneVersion.V3;
        }

        public override IIconEnumerator CreateIconEnumerator() => 
            new Slot185IconEnumerator(ReelCount, LineCount);
    }
}
