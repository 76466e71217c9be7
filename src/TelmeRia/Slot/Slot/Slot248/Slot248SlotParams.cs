/*
 * Parameters for a 5-column, 3-row multi-engine slot. They register icon 12 as a super symbol and
 * map one always-active engine over the whole view with a win-lines mapping. Default graphics list
 * icon 2 as the only wild, with no bonus or scatter icons.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot248
{
    public class Slot248SlotParams : MultiEngineSlotParams
    {
        protected override Size ViewReelsSize => new Size(5,3);

        public Slot248SlotParams() : base(5, 3)
        {
            SceneVersion = SceneVersion.V2;
            SuperSymbols = new List<Symbol> {new Symbol(12, 3, 1)};
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetDefaultGraphicsSlotParam());
        }

        protected override void DefineMapReels()
        {
            // The rectangle starts at 0,0 and spans the full 5×3 view, so the single engine covers
            // every cell.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, ViewReelsSize.Width, ViewReelsSize.Height),
                ViewReelsSize, new WinLinesMapping(1, 40), new AlwaysActiveEngineDetector()));
        }

        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam()
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = ViewReelsSize.Width,
                LineCount = ViewReelsSize.Height,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>{new IconDescr(2,1)},
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<IconDescr>(),
            };
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // Ignores its arguments and always builds a 5×3 enumerator from `SuperSymbols` and
            // `CorrectionFunc`.
            return new SymbolEnumerator(5, 3, SuperSymbols, CorrectionFunc, null);
        }

        /// <summary>
        /// Returns 2 for every index. Virtual so a subclass can change the value.
        /// </summary>
        protected virtual int CorrectionFunc(int index)
        {
            return 2;
        }
    }
}
