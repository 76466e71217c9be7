/*
 * Slot parameters using V3 scenes, supplying a Slot175IconEnumerator sized by the configured reel
 * and line counts.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175SlotParams : SeparatedResourceSlotParams
    {
        public Slot175SlotParams()
        {
            SceneVersion = SceneVersion.V3;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot175IconEnumerator(ReelCount, LineCount);
        }
    }
}
