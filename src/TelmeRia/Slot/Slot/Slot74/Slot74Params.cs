/*
 * Sets this slot's fixed parameters: a minigame footer, four lines, offset 4, full-reel wild
 * enumeration, the long and wild icons, and the V3 scene format.
 */
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot74
{
    public class Slot74Params : LongIconsSlotParams
    {
        public Slot74Params()
        {
            FooterType = FooterType.MinigameFooter;
            LineCount = 4;
            OffSet = 4;
            WildEnumerator = new FullReelWildEnumerator(4);
            // Icon ID 2 is both the expanded wild and the only entry in WildIcons.
            ExpandedWilds = new List<int> { 2 };
            LongIcons = new List<IconDescr>
            {
                new IconDescr(12,4)// princess
            };
            WildIcons = new List<IconDescr>
            {
                new IconDescr(2, 4)
            };
            SceneVersion = SceneVersion.V3;
        }
    }
}
