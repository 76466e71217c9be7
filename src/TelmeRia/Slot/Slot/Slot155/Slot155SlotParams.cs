/*
 * Sets up a slot with five engines over a 5 by 3 view. The first and last engines are three-row
 * symbol engines that cover the whole view and are always active. The three middle engines are
 * single-row engines that are switched on by re-spin detectors. Symbol engines get a custom icon
 * enumerator whose correction function draws a random low icon. CreateReelConfig measures each
 * engine's holder nodes in the scene to derive the symbol size, builds one config per engine, and
 * publishes them through MultiReelConfigs.
 */
namespace TelmeRia.Slot.Slot.Slot155
{
    using System;
    using System.Collections.Generic;
    using Core;
    using MultiEngine;
    using MultiEngine.ActivityDetectors;
    using MultiEngine.ActivityDetectors.ReSpins;
    using ReelsEngine;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Ext;
    using SlotCommon;
    using ContentSystem.Scenes;
    using ReelsEngine.V2ToV3Migration;

    internal class Slot155SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        protected override Size ViewReelsSize
        {
            get
            {
                // Five reels by three rows; every reel mapping below passes this as its view size.
                return new Size(5, 3);
            }
        }

        /// <summary>
        /// Shared by CorrectionFunc for every symbol enumerator this instance creates.
        /// </summary>
        private readonly Random _random = new Random();

        public Slot155SlotParams()
            : base(4, 5, 3)
        {
            FooterType = FooterType.Type2;
            BonusIcons = new List<IconDescr>();
            SceneVersion = SceneVersion.V3;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// The position in Params is the engine index, because CreateIconEnumerator and
        /// CreateReelsConfig both read Params[engineIndex]. Entries 0 and 4 are three-row symbol
        /// engines, and entries 1 to 3 are single-row default engines.
        /// </summary>
        protected override void DefineSlotParams()
        {
            Params.Add(GetSymbolGraphicsSlotParam(3));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetSymbolGraphicsSlotParam(3));
        }

        /// <summary>
        /// Returns the SymbolIconsSlotParams subtype, which is the type CreateIconEnumerator checks
        /// for. Only this variant sets SuperSymbols, and GetMaxSymbolHeight reads them to compute
        /// the reel offset.
        /// </summary>
        private DefaultGraphicsSlotParams GetSymbolGraphicsSlotParam(int rowsCount)
        {
            return new SymbolIconsSlotParams
                       {
                           ReelCount = 5,
                           LineCount = rowsCount,
                           BonusIcons = new List<IconDescr>(),
                           ScatterIcons = new List<IconDescr>
                               {
                                   new IconDescr(1, 1)
                               },
                           WildIcons = new List<IconDescr>
                               {
                                   new IconDescr(2, 1)
                               },
                           ResourceConvention = new MultiEngineResourceNameConvention(),
                           SuperSymbols = new List<Symbol> { new Symbol(2, 3, 1) }
                       };
        }

        /// <summary>
        /// Has the same scatter and wild icons as the symbol variant, but sets no SuperSymbols.
        /// </summary>
        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
                       {
                           ReelCount = 5,
                           LineCount = rowsCount,
                           ScatterIcons = new List<IconDescr>
                               {
                                   new IconDescr(1, 1)
                               },
                           WildIcons = new List<IconDescr>
                               {
                                   new IconDescr(2, 1)
                               },
                           BonusIcons = new List<IconDescr>(),
                           ResourceConvention = new MultiEngineResourceNameConvention()
                       };
        }

        protected override void DefineMapReels()
        {
            // The full-area engine has no win-line mapping of its own (WinLinesMapping.Wrong) and
            // is always active.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, WinLinesMapping.Wrong, new AlwaysActiveEngineDetector()));
            // These three mappings cover single rows, with a second rectangle coordinate of 0, 1
            // and 2, and run only while the re-spin detector reports activity.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            // This is the only mapping with a real win-line range, (0, 50); it also spans the full
            // view and is always active.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(0, 50), new AlwaysActiveEngineDetector()));
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // The as-cast yields null for the default-graphics engines 1 to 3, which then fall
            // through to the base enumerator.
            var symbolIconsSlotParams = Params[engineIndex] as SymbolIconsSlotParams;

            if (symbolIconsSlotParams != null)
            {
                var graphicsSlotParam = symbolIconsSlotParams;
                // CorrectionFunc is passed as a delegate, so the enumerator can ask for
                // replacement icons at any time.
                return new Slot155SymbolEnumerator(graphicsSlotParam.ReelCount, graphicsSlotParam.LineCount, graphicsSlotParam.SuperSymbols, CorrectionFunc);
            }
            return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
        }

        /// <summary>
        /// The index argument is ignored; the result is a uniformly random entry of LowIcons. An
        /// empty LowIcons array makes Next(0, 0) return 0, and the indexing then throws.
        /// </summary>
        protected int CorrectionFunc(int index)
        {
            var randNum = _random.Next(0, Slot155Helper.LowIcons.Length);

            return Slot155Helper.LowIcons[randNum];
        }

        public override IReelsConfig CreateReelConfig(GameComponent so)
        {
            var multiReelConfigs = new List<IReelsConfig>(Params.Count);
            for (var engineIndex = 0; engineIndex < Params.Count; engineIndex++)
            {
                var gfxParams = Params[engineIndex];
                // Holder names are format strings filled with the engine index; the start and end
                // holders are then searched under that engine's icons holder.
                var iconsHolder = so.BfSearch(string.Format(gfxParams.ResourceConvention.IconsHolderName, engineIndex));
                var slotStartHolder = iconsHolder.BfSearch(string.Format(gfxParams.ResourceConvention.SlotStartHolderName, engineIndex));
                var slotEndHolder = iconsHolder.BfSearch(string.Format(gfxParams.ResourceConvention.SlotEndHolderName, engineIndex));
                float horizontalDelta;
                // With one reel there is no spacing to measure, so the end holder's width is used.
                // Otherwise, for 5 reels with start X 100 and end X 500, the spacing is (500 -
                // 100) / 4 = 100.
                if (gfxParams.ReelCount == 1)
                {
                    horizontalDelta = slotEndHolder.GetSize().Width;
                }
                else
                {
                    horizontalDelta = (slotEndHolder.GetTransformModel().Position.X - slotStartHolder.GetTransformModel().Position.X) / (gfxParams.ReelCount - 1);
                }

                float verticalDelta;
                // Single-row engines 1 to 3 take this branch and use the end holder's height as
                // the row height.
                if (gfxParams.LineCount == 1)
                {
                    verticalDelta = slotEndHolder.GetSize().Height;
                }
                else
                {
                    verticalDelta = (slotEndHolder.GetTransformModel().Position.Y - slotStartHolder.GetTransformModel().Position.Y) / (gfxParams.LineCount - 1);
                }

                var symbolSize = new Vector2D(horizontalDelta, verticalDelta);
                var reelConfig = CreateReelsConfig(engineIndex, iconsHolder, symbolSize, gfxParams);

                multiReelConfigs.Add(reelConfig);
            }

            // The per-engine configs are exposed only through MultiReelConfigs, and the method
            // itself returns null.
            MultiReelConfigs = multiReelConfigs.AsReadOnly();

            return null;
        }

        protected override DefaultReelsConfig CreateReelsConfig(int engineIndex, GameComponent iconHolder, Vector2D symbolSize, IGraphicsSlotParams currentParams)
        {
            // The origin is the icons holder position, and the area is the symbol size times the
            // counts; for example, 5 by 3 symbols of 100 by 80 give 500 by 240.
            var config =
                new DefaultReelsConfig(
                    new Vector2D(iconHolder.GetTransformModel().Position),
                    new Vector2D(symbolSize.X * currentParams.ReelCount, symbolSize.Y * currentParams.LineCount),
                    symbolSize, currentParams.ReelCount, currentParams.LineCount);

            // This shifts the reels up by one row for each row a super symbol spans beyond the
            // first; a tallest height of 3 gives an offset of -2 times the symbol height.
            var lineBelow = GetMaxSymbolHeight(Params[engineIndex].SuperSymbols) - 1;
            config.Offset = new Vector2D(0, -config.SymbolSize.Y * lineBelow);
            return config;
        }

        /// <summary>
        /// Starts at 1, so an empty list yields 1 and the offset is zero.
        /// </summary>
        private int GetMaxSymbolHeight(List<Symbol> symbols)
        {
            var result = 1;
            foreach (var symbol in symbols)
            {
                if (symbol.Height > result)
                {
                    result = symbol.Height;
                }
            }
            return result;
        }
    }
}
