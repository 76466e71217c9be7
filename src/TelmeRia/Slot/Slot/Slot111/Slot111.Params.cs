/*
 * Configures Slot111 with 3 rows, a footer with free spins, full-reel wilds with the expanded-wild
 * icon, V3 scenes and no footer in mini-games. It supplies `Slot111IconEnumerator` so mystery
 * substitution applies while the reels spin.
 */
using System.Collections.Generic;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.Slot.Slot111
{
    class Slot111Params : DefaultGraphicsSlotParams
    {
        public Slot111Params()
        {
            LineCount = 3;
            FooterType = FooterType.WithFreeSpins;
            // The wild enumerator is given `LineCount`, so that value must be set before this
            // line.
            WildEnumerator = new FullReelWildEnumerator(LineCount);
            WildIcons = new List<IconDescr> { new IconDescr(Slot111Helper.ExpandedWildIconId, 1) };
            SceneVersion = SceneVersion.V3;
			ShowFooterInMiniGame = false;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot111IconEnumerator(ReelCount, LineCount);
        }
    }
}
