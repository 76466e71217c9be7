/*
 * Describes a 5-by-8 portrait slot for the multi-engine reel system. It adds one reel mapping over
 * the whole grid and one params entry whose reel and line counts come from ViewReelsSize. It also
 * sets the scatter, wild and super-symbol icon sets, which are built once in the constructor and
 * again for each params entry. Engine 0 gets a SymbolEnumerator whose correction function puts in
 * random regular icons from the injected config, and every other engine uses the base enumerator.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot290.Config.Regular;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Ext.Utils;
using ReelsEngine;
using Slots.Common.Screen;
using Slots.Common.Utils;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot290
{
    class Slot290SlotParams : MultiEngineSlotParams
    {
        private readonly Slot290RegularConfig _config;
        protected override Size ViewReelsSize
        {
            get
            {
                return new Size(5, 8);
            }
        }
        public override GameOrientation InitialSlotOrientation
        {
            get
            {
                return GameOrientation.Portrait;
            }
        }

        public Slot290SlotParams(Slot290RegularConfig config) : base(-1, -1)
        {
            _config = config;
            SceneVersion = SceneVersion.V3;
            SuperSymbols = CreateSuperSymbols();
            ScatterIcons = new List<IconDescr>() { new IconDescr(1, 1) };
            WildIcons = new List<IconDescr>() { new IconDescr(2, 1) };
            ResourceConvention = new MultiEngineResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetSlotParams(ViewReelsSize));
        }

        protected override void DefineMapReels()
        {
            // The rectangle starts at 0,0 and spans 5 by 8, the same extent as ViewReelsSize, so
            // this single mapping covers every visible cell.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 8), ViewReelsSize, new WinLinesMapping(1, 40),
                new ReSpinsInactivityEngineDetector()));
        }

        private DefaultGraphicsSlotParams GetSlotParams(Size slotSize)
        {
            // Width becomes ReelCount and Height becomes LineCount, so ViewReelsSize (5, 8) gives
            // 5 reels of 8 lines. Each call builds fresh icon lists instead of sharing the
            // constructor's.
            return new DefaultGraphicsSlotParams
            {
                ReelCount = slotSize.Width,
                LineCount = slotSize.Height,
                SuperSymbols = CreateSuperSymbols(),
                ScatterIcons = new List<IconDescr>() { new IconDescr(1, 1) },
                WildIcons = new List<IconDescr>() { new IconDescr(2, 1) },
                ResourceConvention = new MultiEngineResourceNameConvention(),
            };
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            if (engineIndex != 0)
            {
                return base.CreateIconEnumerator(engineIndex, slotColumns , slotRows);
            }

            return new SymbolEnumerator(slotColumns, slotRows,
                SuperSymbols, CorrectionFunc);
        }

        /// <summary>
        /// The index argument is ignored, and a random position in RegularIconIds picks the result:
        /// with ids [3, 7, 9], a draw of 1 returns 7. An empty list leaves no valid index, so the
        /// lookup fails.
        /// </summary>
        private int CorrectionFunc(int index)
        {
            int i = RandomUtils.Next(0, _config.RegularIconIds.Count);
            return _config.RegularIconIds[i];
        }

        private List<Symbol> CreateSuperSymbols()
        {
            return new List<Symbol>()
            {
                new Symbol(1, 3, 1)
            };
        }
    }
}
