/*
 * Sets this slot's fixed configuration: four lines, an offset of 4, two wild icons with a wild
 * enumerator, the set of long icons, version 3 scenes and use of the global provider factory.
 */
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.Slot.Slot52
{
    internal class Slot52SlotParams : LongIconsSlotParams
    {

        public Slot52SlotParams()
        {
            LineCount = 4;
            OffSet = 4;
            // Ids 13 and 14 are wild and also appear among the long icons below.
            // Slot52ActionPlanBuilder treats id 14 specially when deciding which reels take part.
            WildIcons = new System.Collections.Generic.List<IconDescr>()
            {
                new IconDescr(13, 2),
                new IconDescr(14, 2),
            };
            WildEnumerator = new BaseWildEnumerator(2);
            // Each listed id is drawn as a long icon. Slot52SpinResponseProvider keeps its own
            // list of long ids and uses it to spread those ids into neighbouring cells.
            LongIcons = new System.Collections.Generic.List<IconDescr>()
            {
                new IconDescr(3, 2),
                new IconDescr(4, 2),
                new IconDescr(5, 2),
                new IconDescr(6, 2),
                new IconDescr(7, 2),
                new IconDescr(13, 2),
                new IconDescr(14, 2),
                new IconDescr(15, 2),
                new IconDescr(16, 2),
                new IconDescr(17, 2),
                new IconDescr(18, 2),
                new IconDescr(19, 2),
                new IconDescr(25, 2),
            };
            SceneVersion = SceneVersion.V3;
            UseGlobalProviderFactory = true;
        }
    }
}
