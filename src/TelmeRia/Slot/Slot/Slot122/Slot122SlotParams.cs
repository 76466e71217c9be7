/*
 * Sets up the two reel engines of a slot that pairs a regular engine with a colossal one.
 * DefineSlotParams adds the regular engine's graphics parameters first and the colossal engine's
 * second, so Params[0] is regular and Params[1] is colossal. DefineMapReels adds the reel areas in
 * the same order, with their win-line ranges. CreateIconEnumerator uses the engine index to give
 * each engine a random icon pool. CreateReelsConfig uses the same index to shift that engine's
 * reels by the height of its tallest super symbol.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot122;
using Monosyne;
using ReelsEngine;
using Rectangle = Monosyne.Rectangle;

namespace TelmeRia.Slot.Slot.Slot122
{
    internal class Slot122SlotParams : MultiEngineSlotParams
    {
        public readonly List<int> LowIcons = new List<int>();

        /// <summary>
        /// Both correction functions share this one generator, so their draws come from a single
        /// sequence.
        /// </summary>
        private readonly System.Random _random = new System.Random();

        public Slot122SlotParams() : base(5, 4)
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
        }

        protected override void DefineSlotParams()
        {
            // The regular engine gets 4 rows and the colossal engine 9, which match the heights of
            // the two reel areas added in DefineMapReels.
            Params.Add(GetRegularReelSlotParams(4));
            Params.Add(GetColossalReelSlotParams(9));
        }
        
        /// <summary>
        /// Ignores index and returns a uniformly chosen entry of RegularSlotIcons; if that array
        /// were empty, Next(0, 0) would return 0 and the lookup would throw.
        /// </summary>
        protected int RegularCorrectionFunc(int index)
        {
            var i = _random.Next(0, Slot122Helper.RegularSlotIcons.Length);
            return Slot122Helper.RegularSlotIcons[i];
        }
        
        /// <summary>
        /// Same as the regular version, but it draws from ColossalSlotIcons.
        /// </summary>
        protected int ColossalCorrectionFunc(int index)
        {
            var i = _random.Next(0, Slot122Helper.ColossalSlotIcons.Length);
            return Slot122Helper.ColossalSlotIcons[i];
        }

        private IGraphicsSlotParams GetRegularReelSlotParams(int rowsCount)
        {
            var graphicsSlotParams = GetGraphicsSlotParam(rowsCount);
            
            // The stop component reads the WildIcons of Params[0], so these two wild ids decide
            // when the regular engine's feature triggers.
            graphicsSlotParams.WildIcons = new List<IconDescr>
            {
                new IconDescr(2, 1),
                new IconDescr(25, 1)
            };
            graphicsSlotParams.ScatterIcons = new List<IconDescr>
            {
                new IconDescr(1, 2),
                new IconDescr(26, 2)
            };

            // GetMaxSymbolHeight reads these super symbols to set the reel offset in
            // CreateReelsConfig.
            graphicsSlotParams.SuperSymbols = new List<Symbol>
            {
                new Symbol(1, 2, 1),
                new Symbol(26, 2, 1),
                new Symbol(3, 4, 1),
                new Symbol(4, 4, 1),
                new Symbol(28, 4, 1)
            };
            
            return graphicsSlotParams;
        }
        
        private IGraphicsSlotParams GetColossalReelSlotParams(int rowsCount)
        {
            var graphicsSlotParams = GetGraphicsSlotParam(rowsCount);
            // The colossal engine has a single wild id and two scatter ids.
            graphicsSlotParams.WildIcons = new List<IconDescr> {new IconDescr(14, 1)};
            graphicsSlotParams.ScatterIcons = new List<IconDescr>
            {
                new IconDescr(13, 2),
                new IconDescr(27, 2)
            };

            graphicsSlotParams.SuperSymbols = new List<Symbol>
            {
                new Symbol(13, 2, 1),
                new Symbol(27, 2, 1),
                new Symbol(15, 6, 1),
                new Symbol(16, 6, 1),
                new Symbol(29, 6, 1)
            };
            
            return graphicsSlotParams;
        }
        
        /// <summary>
        /// Every engine gets 5 reels; LineCount carries the engine's row count.
        /// </summary>
        private SymbolIconsSlotParams GetGraphicsSlotParam(int rowsCount)
        {
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = rowsCount,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }
        
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // Engine 0 gets the regular icon pool, and every other index gets the colossal pool,
            // not just index 1.
            System.Func<int, int> correctFunc = RegularCorrectionFunc; 
            if (engineIndex != 0)
            {
                correctFunc = ColossalCorrectionFunc;
            }
            
            return new SymbolEnumerator(slotColumns, slotRows, Params[engineIndex].SuperSymbols, correctFunc,
                null);
        }

        protected override void DefineMapReels()
        {
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 3, 5, 4),
                ViewReelsSize,
                new WinLinesMapping(1, 25)));
            
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(5, 0, 5, 9),
                ViewReelsSize, 
                new WinLinesMapping(26, 75)));
        }

        protected override Size ViewReelsSize => new Size(10, 9);

        protected override DefaultReelsConfig CreateReelsConfig(
            int engineIndex, 
            Monosyne.Components.GameComponent iconHolder,
            Vector2D symbolSize,
            IGraphicsSlotParams currentParams)
        {
            var reelsConfig = base.CreateReelsConfig(engineIndex, iconHolder, symbolSize, currentParams);
            // The offset is one less than the tallest super-symbol height, times the symbol
            // height, pointing up. With a tallest height of 4 and 100-pixel symbols, the offset is
            // (0, -300). An empty list gives a height of 0, which turns into a downward shift of
            // one symbol.
            var superSymbolSizeInCells = GetMaxSymbolHeight(Params[engineIndex].SuperSymbols) - 1;
            reelsConfig.Offset = new Vector2D(0, -reelsConfig.SymbolSize.Y * superSymbolSizeInCells);
            return reelsConfig;
        }

        /// <summary>
        /// A linear scan for the largest Height; it returns 0 for an empty list.
        /// </summary>
        private int GetMaxSymbolHeight(List<Symbol> symbols)
        {
            var height = 0;
            foreach (var symbol in symbols)
            {
                if (symbol.Height > height)
                {
                    height = symbol.Height;
                }
            }

            return height;
        }
    }
}
