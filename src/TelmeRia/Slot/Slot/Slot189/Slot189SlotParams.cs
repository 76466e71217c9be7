/*
 * Sets up the reel layout for a game with one regular engine and seven single-row respin engines,
 * all five reels wide. DefineSlotParams and DefineMapReels each build eight entries with the
 * regular engine first. CreateIconEnumerator and CreateReelsConfig read an engine's params back
 * through Params[engineIndex].
 */
namespace TelmeRia.Slot.Slot.Slot189
{
    using System.Collections.Generic;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.SlotCommon.Slot189;
    using ContentSystem.Scenes;
    using Monosyne;
    using MultiEngine;
    using MultiEngine.ActivityDetectors.ReSpins;
    using ReelsEngine;
    using Monosyne.Components;
    using System.Linq;

    internal class Slot189SlotParams : MultiEngineSlotParams
    {
        private readonly Slot189Config _slotConfig;

        /// <summary>
        /// Passes 5 and 4 to the base, the same size as the regular mapping's Size(5, 4) in
        /// DefineMapReels.
        /// </summary>
        public Slot189SlotParams(Slot189Config slotConfig) : base(5, 4)
        {
            _slotConfig = slotConfig;
            SceneVersion = SceneVersion.V2;
            FooterType = FooterType.OnlyFreeSpinsFooter;
        }

        protected override Size ViewReelsSize => new Size(0, 0);

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// Entry 0 is the regular game with four lines. Entries 1 to 7 are respin engines with one
        /// line each, one for each single-row mapping.
        /// </summary>
        protected override void DefineSlotParams()
        {
            Params.Add(GetRegularGameParams(4));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
            Params.Add(GetRespinGameParams(1));
        }

        private IGraphicsSlotParams GetRegularGameParams(int linesCount)
        {
            // Uses icon id 0 when the config or its Regular section is null. The same id becomes
            // the only wild icon and the only super symbol.
            var scatterIconsId = _slotConfig?.Regular?.WildIconId ?? 0;
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = linesCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>() { new IconDescr(scatterIconsId, 4) },
                SuperSymbols = new List<Symbol>() { new Symbol(scatterIconsId, 4, 1) },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// Has no super symbols, so CreateReelsConfig leaves the reel offset of respin engines as
        /// the base sets it.
        /// </summary>
        private IGraphicsSlotParams GetRespinGameParams(int linesCount)
        {
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = linesCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>(),
                SuperSymbols = new List<Symbol>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// The regular engine covers rows 3 to 6 in zone 0. Respin rows run from row 6 up to row 0.
        /// Rows 6 to 2 are zone 1, row 1 is zone 2 and row 0 is zone 3. The last constructor
        /// argument is the zone id that Slot189SlotSwitcher compares when it turns engines on.
        /// </summary>
        protected override void DefineMapReels()
        {
            // Only this mapping gets a WinLinesMapping and the inactivity detector. The respin
            // rows use WinLinesMapping.Wrong.
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 3, 5, 4), new Size(5, 4), new WinLinesMapping(1, 100), new ReSpinsInactivityEngineDetector(), 0));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 6, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector(), 1));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 5, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector(), 1));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 4, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector(), 1));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 3, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector(), 1));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 2, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector(), 1));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 1, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ActivityDetectors.Slot189ReSpinsActivityEngineDetector(2), 2));
            ReelMappings.Add(new Slot189ReelMapping(new Rectangle(0, 0, 5, 1), new Size(5, 1), WinLinesMapping.Wrong, new ActivityDetectors.Slot189ReSpinsActivityEngineDetector(3), 3));
        }

        /// <summary>
        /// Ignores the index and returns a random icon from the regular config. Every engine's
        /// enumerator uses it, respin engines included.
        /// </summary>
        private int CorrectionFunc(int index) => Slot189Helper.GetRandomIcon(_slotConfig.Regular);

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new SymbolEnumerator(slotColumns, slotRows, Params[engineIndex].SuperSymbols, CorrectionFunc, null);
        }

        /// <summary>
        /// Moves the reels up by one symbol height for each unit the tallest super symbol extends
        /// past 1. For example, a maximum Height of 3 with SymbolSize.Y 120 gives Offset (0, -240).
        /// </summary>
        protected override DefaultReelsConfig CreateReelsConfig(int engineIndex, GameComponent iconHolder, Vector2D symbolSize, IGraphicsSlotParams currentParams)
        {
            var reelsConfig = base.CreateReelsConfig(engineIndex, iconHolder, symbolSize, currentParams);
            if (Params[engineIndex].SuperSymbols.Count > 0)
            {
                var scoreValue = Params[engineIndex].SuperSymbols.Max(x => x.Height) - 1;
                reelsConfig.Offset = new Vector2D(0, -reelsConfig.SymbolSize.Y * scoreValue);
            }

            return reelsConfig;
        }

    }
}
