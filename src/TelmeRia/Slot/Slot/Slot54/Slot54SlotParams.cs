/*
 * Sets this slot's fixed configuration: a narrow spin button, four lines, offset 4, wild icons 12
 * to 15 with a wild enumerator, the long icons and version 3 scenes.
 */
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.Slot.Slot54
{
    internal class Slot54SlotParams : LongIconsSlotParams
    {
        public Slot54SlotParams()
        {
            IsSpinButtonNarrow = true;
            LineCount = 4;

            WildIcons = new System.Collections.Generic.List<IconDescr>()
            {
                new IconDescr(12, 2),
                new IconDescr(13, 2),
                new IconDescr(14, 2),
                new IconDescr(15, 2),
            };
            WildEnumerator = new BaseWildEnumerator(2);
            OffSet = 4;
            // Every wild id from 12 to 15 is also a long icon, alongside ids 4 to 7.
            LongIcons = new System.Collections.Generic.List<IconDescr>()
            {
                new IconDescr(4, 2),
                new IconDescr(5, 2),
                new IconDescr(6, 2),
                new IconDescr(7, 2),
                new IconDescr(12, 2),
                new IconDescr(13, 2),
                new IconDescr(14, 2),
                new IconDescr(15, 2),
            };
            SceneVersion = SceneVersion.V3;
        }
    }
}
