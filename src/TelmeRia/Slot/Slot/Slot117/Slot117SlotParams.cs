/*
 * Sets Slot117's reel layout and icon rules: three rows, V3 scenes, full-reel wilds over two wild
 * icons, and a game-specific icon enumerator.
 */
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot106;
using TelmeRia.Slot.SlotCommon.Slot117;
using TelmeRia.Slot.SlotCommon.Slot17;
using TelmeRia.Slot.SlotCommon.Slot20;
using TelmeRia.Slot.SlotCommon.Slot68;
using ContentSystem.Scenes;
using TelmeRia.Core.BaseGame;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot117
{
    class Slot117SlotParams : DefaultGraphicsSlotParams {

        public Slot117SlotParams() : base() {
            // Three rows keep lady row indexes within 0 to 2, the size of the selector's duration
            // arrays.
            LineCount = 3;
            SceneVersion = SceneVersion.V3;
            WildEnumerator = new FullReelWildEnumerator(ReelCount);
            WildIcons = new List<IconDescr> { new IconDescr(Slot117Constants.LADY_ICON_ID), new IconDescr(14) };
        }

        public override IIconEnumerator CreateIconEnumerator() {
            return new Slot117IconEnumerator(ReelCount, LineCount);
        }
    }
}
