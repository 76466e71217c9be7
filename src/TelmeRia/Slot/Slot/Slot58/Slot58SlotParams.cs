/*
 * Configures Slot58 with four lines, an offset of 4 and a BaseWildEnumerator built with 4. It
 * lists nine long icons and makes icons 13 to 17, which are also among the long ones, the wild
 * icons. It selects V3 scenes and hides the footer in mini-games.
 */
using System.Collections.Generic;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot58
{
    public class Slot58SlotParams : LongIconsSlotParams
    {
        public Slot58SlotParams()
        {
            LineCount = 4;
            OffSet = 4;
            WildEnumerator = new BaseWildEnumerator(4);

            LongIcons = new List<IconDescr>
            {
                new IconDescr(3, 4),
                new IconDescr(4, 4),
                new IconDescr(5, 4),
                new IconDescr(6, 4),
                new IconDescr(13, 4),
                new IconDescr(14, 4),
                new IconDescr(15, 4),
                new IconDescr(16, 4),
                new IconDescr(17, 4)
            };

            // Slot58ActionPlanBuilder walks this list to find wild runs on the reels.
            WildIcons = new List<IconDescr>
            {
                new IconDescr(13, 4),
                new IconDescr(14, 4),
                new IconDescr(15, 4),
                new IconDescr(16, 4),
                new IconDescr(17, 4)
            };

            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
            ShowFooterInMiniGame = false;
        }
    }
}
