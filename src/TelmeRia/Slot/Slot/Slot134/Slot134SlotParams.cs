/*
 * Sets slot 134's graphics parameters: a V2 scene, a three-string footer, the bonus and wheel
 * icons counted as scatters, and six wild ids. It supplies an icon enumerator that swaps ids from
 * ServerFakeIcons for random low icons.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using ReelsEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot134
{
    class Slot134SlotParams : DefaultGraphicsSlotParams
    {
        public Slot134SlotParams()
        {
            SceneVersion = SceneVersion.V2;
            FooterType = FooterType.ThreeString;
            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(Slot134Constants.BonusIconId, 1),
                new IconDescr(Slot134Constants.WheelOfFortuneIconId, 1)
            };
            WildIcons = new List<IconDescr>
            {
                new IconDescr(Slot134Constants.WildIconId, 1),
                new IconDescr(Slot134Constants.WildRegularSpinIconId, 1),
                new IconDescr(Slot134Constants.WildIconX2Id, 1),
                new IconDescr(Slot134Constants.WildIconX3Id, 1),
                new IconDescr(Slot134Constants.WildSubstituteIconX2Id, 1),
                new IconDescr(Slot134Constants.WildSubstituteIconX3Id, 1)
            };
        }

        /// <summary>
        /// Each call creates a new enumerator sized by the current ReelCount and LineCount.
        /// </summary>
        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot134IconEnumerator(ReelCount, LineCount);
        }
    }
}
