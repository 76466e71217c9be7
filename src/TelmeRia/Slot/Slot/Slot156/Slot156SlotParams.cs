/*
 * Sets the slot's fixed parameters: V3 scenes, a mobile footer with a hamburger menu that is
 * hidden in mini-games, and the list of wild icons.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot156 {
    internal class Slot156SlotParams : SeparatedResourceSlotParams {
        public Slot156SlotParams()
        {
            SceneVersion = SceneVersion.V3;
            ShowFooterInMiniGame = false;
            
            FooterType = FooterType.MobileWithHamburger;
            
            // Icons 13 and 15, and every id in Slot156Constants.BaseGameSubstitutedIcons, are
            // registered as wild, each with the same second argument, 1.
            WildIcons.Add(new IconDescr(13, 1));
            
            WildIcons.Add(new IconDescr(15, 1));
            
            foreach (var strongIcon in Slot156Constants.BaseGameSubstitutedIcons) {
                WildIcons.Add(new IconDescr(strongIcon, 1));
            }
        }
    }
}
