/*
 * Defines this slot's reel layout and symbol setup. It uses one engine with a 5 by 3 view, V3
 * scenes, and a WinLinesMapping built with 1 and 50. Symbols 11 and 21 are registered as super
 * symbols. The icon enumerator reuses that super-symbol list and maps icon ids one to one.
 */
using System.Collections.Generic;
using TelmeRia.Core.EventArgs.Machine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Rectangle = Monosyne.Rectangle;

namespace TelmeRia.Slot.Slot.Slot231
{
    public class Slot231SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// Must agree with the base(5, 3) arguments, the mapping rectangle, and the enumerator's 5
        /// and 3.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 3);
        
        public Slot231SlotParams() : base(5, 3)
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;

            // The same two symbols are listed again in the graphics params below, so both lists
            // have to stay in step.
            SuperSymbols.Add(new Symbol(11, 3, 1));
            SuperSymbols.Add(new Symbol(21, 3, 1));
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetSymbolGraphicsSlotParam());
        }

        protected override void DefineMapReels()
        {
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, 5, 3),
                ViewReelsSize,
                new WinLinesMapping(1, 50),
                new AlwaysActiveEngineDetector()));
        }

        private DefaultGraphicsSlotParams GetSymbolGraphicsSlotParam()
        {
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = 3,
                BonusIcons = new List<IconDescr>() {new IconDescr(1, 1)},
                WildIcons = new List<IconDescr>() {new IconDescr(2, 1), new IconDescr(11, 1), new IconDescr(12, 1)},
                LowIcons = new List<int>(),
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<IconDescr>(),
                SuperSymbols = new List<Symbol>()
                {
                    new Symbol(11, 3, 1), new Symbol(21, 3, 1)
                }
            };
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // engineIndex, slotColumns and slotRows are ignored and 5 by 3 is always used. i => i
            // passes icon ids through unchanged.
            return new SymbolEnumerator(5, 
                3,
                SuperSymbols,
                i => i,
                null);
        }
    }
}
