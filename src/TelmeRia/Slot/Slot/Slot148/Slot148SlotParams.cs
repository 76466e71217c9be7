/*
 * Sets this slot's graphics parameters. They include an element-based footer, the scene version,
 * and a hidden footer in minigames. They also list the scatter and wild icons that other
 * components read by index. The icon enumerator it creates is the slot's own, so placeholder icons
 * from the server are replaced before display.
 */
using System.Collections.Generic;
using System.Linq;
using ContentSystem;
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot148
{
    public class Slot148SlotParams : DefaultGraphicsSlotParams
    {
        public Slot148SlotParams()
        {
            FooterType = global::TelmeRia.Slot.SlotCommon.FooterType.ElementBased;

            // The scatter list covers the normal scatter, the retrigger icon and all four cheat
            // icons. The order is kept, so consumers see scatter (1) first.
            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(Slot148Constants.ScatterIconId, 1),
                new IconDescr(Slot148Constants.ReTriggerIconId, 1),
                new IconDescr(Slot148Constants.CheatBonusIconId, 1),
                new IconDescr(Slot148Constants.CheatRandomWildIconId, 1),
                new IconDescr(Slot148Constants.CheatStickyWildIconId, 1),
                new IconDescr(Slot148Constants.CheatMultiplierIconId, 1)
            };

            WildIcons = new List<IconDescr>
            {
                new IconDescr(Slot148Constants.WildIconId, 1)
            };

            // This appends ids 36 to 40 after the base wild, giving 2, 36, 37, 38, 39, 40.
            WildIcons.AddRange(Slot148Constants.RandomWildIconIds.Select(icon => new IconDescr(icon, 1)));

            SceneVersion = SceneVersion.V2;
            ShowFooterInMiniGame = false;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot148IconEnumerator(ReelCount, LineCount);
        }
    }
}
