/*
 * Configures this slot with four lines, its super symbols, its wild, low and stacked icon lists,
 * and scene version V3. It then creates the Slot101Enumerator that uses them.
 */
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;
using ReelsEngine.ReelsCalc.Processing;
using Symbol = ReelsEngine.Symbol;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101Params : SymbolIconsSlotParams, IStackedIconsSlotParams
    {
        public List<IconDescr> StackedIcons { get; set; }

        public Slot101Params()
        {
            LineCount = 4;
            SuperSymbols = new List<Symbol>
            {
                new Symbol(3, 4, 1),
                new Symbol(4, 2, 1),
                new Symbol(16, 4, 1),
            };
            // Both mystery ids count as wilds: 14 through WildMysteryIcon, and 15.
            WildIcons = new List<IconDescr>
            {
                new IconDescr(2),
                new IconDescr(Slot101Constants.WildMysteryIcon),
                new IconDescr(15),
                new IconDescr(16, 4)
            };
            LowIcons = Slot101Constants.LowIcons;
            // Slot101Enumerator takes each entry's IconIndex as a stacked icon.
            StackedIcons = new List<IconDescr>
            {
                new IconDescr(2, 4)
            };
            SceneVersion = SceneVersion.V3;

            ShowFooterInMiniGame = false;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Passes this instance, so the enumerator's StackedMap and stacked list are built from
            // these params; symbolReels stays at its default of null.
            return new Slot101Enumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc,
                Slot101Constants.MysteryIconIds, this);
        }
    }
}
