/*
 * Describes a four-engine layout: one main engine over a 5×3 grid and three respin engines, each
 * covering a single 5×1 row of that grid. Reel mappings are added in engine order. Index 0 is the
 * main engine, with a win-lines mapping and the respins inactivity detector. Indices 1 to 3 map
 * rows 0, 1 and 2, with WinLinesMapping.Wrong and the respins activity detector. Only engine 0
 * gets a custom icon enumerator, which is built with the super symbols.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Monosyne;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot218
{
    public class Slot218SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// The base gets 5 and 3, which matches ViewReelsSize and the main mapping's 5×3 rectangle.
        /// </summary>
        public Slot218SlotParams()
            : base(5, 3)
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
            // These super symbols come from Slot218Constants, and CreateIconEnumerator passes them
            // to engine 0's enumerator.
            SuperSymbols = new List<Symbol>
            {
                new Symbol(Slot218Constants.MultipliedJewel),
                new Symbol(Slot218Constants.AltMultipliedJewel),
            };
        }

        protected override void DefineSlotParams()
        {
            // There are four entries, the same count as the reel mappings below: first a three-row
            // symbol set, then one single-row set for each row engine.
            Params.Add(GetSymbolGraphicsSlotParam());
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
        }

        protected override void DefineMapReels()
        {
            ReelMappings.Add(
                new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new ReSpinsInactivityEngineDetector())
            );

            // The three row engines share one size. Only the rectangle's y offset differs (0, 1
            // and 2), so together they cover the 5×3 grid row by row.
            var size = new Size(5, 1);
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 0, 5, 1),
                    size,
                    WinLinesMapping.Wrong,
                    new ReSpinsActivityEngineDetector())
            );
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 1, 5, 1),
                    size,
                    WinLinesMapping.Wrong,
                    new ReSpinsActivityEngineDetector())
            );
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 2, 5, 1),
                    size,
                    WinLinesMapping.Wrong,
                    new ReSpinsActivityEngineDetector())
            );
        }

        private DefaultGraphicsSlotParams GetSymbolGraphicsSlotParam()
        {
            // Icons 13 and 40 are listed as super symbols with the same arguments 3 and 1, icon 1
            // as a scatter, and low icons from Slot218Constants; there are no bonus icons.
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = 3,
                BonusIcons = new List<IconDescr>(),
                LowIcons = Slot218Constants.LowIconIds.ToList(),
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(1, 1),
                },
                SuperSymbols = new List<Symbol>
                {
                    new Symbol(13, 3, 1),
                    new Symbol(40, 3, 1),
                },
            };
        }

        /// <summary>
        /// rowsCount becomes LineCount, and every call here passes 1. These single-row sets list
        /// icons 40 and 13 as wilds instead of as super symbols.
        /// </summary>
        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams()
            {
                ReelCount = 5,
                LineCount = rowsCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>()
                {
                    new IconDescr(40, 1),
                    new IconDescr(13, 1),
                },
                ResourceConvention = new MultiEngineResourceNameConvention(),
            };
        }

        /// <summary>
        /// The full 5×3 grid, which the main mapping also uses as its size.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 3);

        /// <summary>
        /// Engine 0 gets a Slot155 enumerator built from the machine's ReelCount, LineCount and
        /// super symbols with an identity index mapping, and it ignores slotColumns and slotRows.
        /// Every other engine index falls through to the base.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            if (engineIndex == 0)
            {
                var enumerator = new Slot155.Slot155SymbolEnumerator(ReelCount, LineCount, SuperSymbols, (i) => i);
                return enumerator;
            }

            return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
        }
    }
}
