/*
 * Sets this slot's layout and wild list: 6 reels, 5 lines, a narrow footer, V3 scenes and nine
 * wild descriptors.
 */
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot108
{
    internal class Slot108SlotParams : DefaultGraphicsSlotParams
    {
        public Slot108SlotParams()
        {
            ReelCount = 6;
            LineCount = 5;
            FooterType = FooterType.NarrowFooter;
            SceneVersion = SceneVersion.V3;

            // All three levels in plain, animated-wild and animated-scatter forms count as wilds.
            // Burning and exploding wild ids are not in this list. Line-sound code matches icons
            // against these IconIndex values.
            WildIcons = new List<IconDescr>
            {
                new IconDescr(Slot108Constants.X1WildId, 1),
                new IconDescr(Slot108Constants.X2WildId, 1),
                new IconDescr(Slot108Constants.X3WildId, 1),
                new IconDescr(Slot108Constants.X1WildIdAnimatedWild, 1),
                new IconDescr(Slot108Constants.X2WildIdAnimatedWild, 1),
                new IconDescr(Slot108Constants.X3WildIdAnimatedWild, 1),
                new IconDescr(Slot108Constants.X1WildIdAnimatedScatter, 1),
                new IconDescr(Slot108Constants.X2WildIdAnimatedScatter, 1),
                new IconDescr(Slot108Constants.X3WildIdAnimatedScatter, 1)
            };
        }
    }
}
