/*
 * Slot parameters that fix the old scene version and the pay-table footer, and supply a
 * Slot221IconEnumerator sized by the reel and line counts.
 */
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221SlotParams : SeparatedResourceSlotParams
    {
        public Slot221SlotParams()
        {
            SceneVersion = SceneVersion.OLD_SCENE_VERSION;
            FooterType = FooterType.PayTable;
        }
        
        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot221IconEnumerator(ReelCount, LineCount);
        }
    }
}
