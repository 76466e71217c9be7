/*
 * Sets Slot177 up for the V3 scene with a three-banner footer that is hidden during mini-games. It
 * registers the scatter and wheel icons as scatters and icon 2 as the wild, each with a second
 * argument of 1.
 */
using ContentSystem.Scenes;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot177
{
    public class Slot177SlotParams : SeparatedResourceSlotParams
    {
        public Slot177SlotParams()
        {
            SceneVersion = SceneVersion.V3;
            ShowFooterInMiniGame = false;
            FooterType = FooterType.Three_Banners;

            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(Slot177Constants.ScatterIconId, 1),
                new IconDescr(Slot177Constants.WheelOfFortuneIconId, 1),
            };

            WildIcons = new List<IconDescr> {new IconDescr(Slot177Constants.WildIconId, 1)};
        }
    }
}
