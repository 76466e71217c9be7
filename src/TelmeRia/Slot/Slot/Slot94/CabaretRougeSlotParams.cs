/*
 * Configures the slot with LineCount 4 and registers icons 12 and 13 as both super symbols and
 * wild icons. These settings feed the CabaretRougeEnumerator built by CreateIconEnumerator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeSlotParams : SymbolIconsSlotParams
    {
        public CabaretRougeSlotParams()
        {
            LineCount = 4;
            SuperSymbols = new List<Symbol> { new Symbol(12, 4, 1), new Symbol(13, 4, 1) };
            WildIcons = new List<IconDescr> { new IconDescr(12, 4), new IconDescr(13, 4) };
            // Range(5, 7) yields the seven icons 5 through 11.
            LowIcons = Enumerable.Range(5, 7).ToList();
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
        }

        public override IIconEnumerator CreateIconEnumerator() => new CabaretRougeEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
    }
}
