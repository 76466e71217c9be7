/*
 * Slot 109's parameters: 4 lines, icons 2 and 14 as both super symbols and wilds, icons 1 and 13
 * as scatters, low icons 6 through 12 and high icons 3 to 5, with a V3 scene. It also supplies the
 * custom symbol enumerator.
 */
using System.Collections.Generic;
using System.Linq;
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot109
{
    internal class Slot109SlotParameters : SymbolIconsSlotParams
    {
        /// <summary>
        /// Declared here rather than inherited, and set only in the constructor.
        /// </summary>
        public readonly List<int> HighIcons;

        public Slot109SlotParameters()
        {
            LineCount = 4;
            SuperSymbols = new List<Symbol>
            {
                new Symbol(2, 4, 1),
                new Symbol(14, 4, 1)
            };

            WildIcons = new List<IconDescr>
            {
                new IconDescr(2,4),
                new IconDescr(14,4)
            };

            // Range(6, 7) yields the seven values 6 through 12.
            LowIcons = Enumerable.Range(6, 7).ToList(); // basic icons
            HighIcons = new List<int> { 3, 4, 5 }; // high premium icons
            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(1, 1),
                new IconDescr(13, 1)
            };

            SceneVersion = SceneVersion.V3;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Passes the inherited reel count and correction function along with the super symbols
            // set above.
            return new Slot109SymbolEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc);
        }
    }
}
