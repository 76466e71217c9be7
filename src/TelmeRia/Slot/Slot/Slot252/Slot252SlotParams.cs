/*
 * Describes this slot as a multi-engine layout: one base engine, twelve one-line respin engines
 * and five one-cell giant engines. DefineSlotParams adds the per-engine graphics params, and
 * DefineMapReels adds the field placements. Both lists get 18 entries, added in the same group
 * order. Reel and line counts come from the regular config section. Every engine's icon enumerator
 * is built from the same config and fake-reels data provider. Engine rectangles are fixed numbers,
 * while the shared field size is derived from the configured counts.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Core.DI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot252.DataProviders.FakeReels;
using TelmeRia.Core.BaseGame.DI;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Newtonsoft.Json.Linq;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration.SlotTransitions;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot252.IconEnumerator;
using TelmeRia.Slot.SlotCommon.Slot252;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot252
{
    internal class Slot252SlotParams : MultiEngineSlotParams
    {
        private readonly Slot252Config _slotConfig;
        private readonly ISlot252FakeReelsDataProvider _dataProvider;

        protected override Size ViewReelsSize => new Size(0, 0);

        /// <summary>
        /// Passes Regular.ReelCount and Regular.LineCount to the base, so ReelCount and LineCount
        /// everywhere below are the regular-game values.
        /// </summary>
        public Slot252SlotParams([NotNull] Slot252Config slotConfig,
            [NotNull] ISlot252FakeReelsDataProvider dataProvider)
            : base(slotConfig.Regular.ReelCount, slotConfig.Regular.LineCount)
        {
            _slotConfig = slotConfig;
            _dataProvider = dataProvider;
            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.SlotCommon;
            UseGlobalProviderFactory = true;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// The order and counts here (1 base, 12 respin lines, 5 giant reels) match the mapping
        /// groups in DefineMapReels. Adding to or reordering one list means changing the other to
        /// keep the 18 entries lined up.
        /// </summary>
        protected override void DefineSlotParams()
        {
            // The base engine alone uses the full regular reel and line counts and carries scatter
            // icons.
            Params.Add(GetBaseGameParams(ReelCount, LineCount));
            // Each of these twelve engines has ReelCount reels but only one line, giving a single
            // horizontal strip per engine.
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            // Each of these five engines is one reel by one line, a single cell.
            Params.Add(GetGiantReelGameParams());
            Params.Add(GetGiantReelGameParams());
            Params.Add(GetGiantReelGameParams());
            Params.Add(GetGiantReelGameParams());
            Params.Add(GetGiantReelGameParams());
        }

        /// <summary>
        /// Registers both the regular scatter and the giant scatter icon IDs from config, each with
        /// the same second argument of 1. No other engine registers scatters.
        /// </summary>
        private IGraphicsSlotParams GetBaseGameParams(int reelsCount, int linesCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(_slotConfig.Regular.ScatterIconId, 1),
                    new IconDescr(_slotConfig.Regular.GiantScatterIconId, 1),
                },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// Builds params with an empty scatter list, so respin and giant engines declare no scatter
        /// icons.
        /// </summary>
        private IGraphicsSlotParams GetGameParams(int reelsCount, int linesCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                ScatterIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }
        
        /// <summary>
        /// Keeps the configured reel width but forces a single line.
        /// </summary>
        private IGraphicsSlotParams GetRespinLineGameParams()
        {
            return GetGameParams(ReelCount, 1);
        }

        private IGraphicsSlotParams GetGiantReelGameParams()
        {
            return GetGameParams(1, 1);
        }

        /// <summary>
        /// Does not use engineIndex, slotColumns or slotRows. Every engine gets a fresh
        /// Slot252IconEnumerator built from the same config and data provider.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot252IconEnumerator(_slotConfig, _dataProvider);
        }

        /// <summary>
        /// Places each engine on a shared field, chosen by activity detector. The base engine is
        /// tied to respins being inactive. The twelve strips are tied to respins being active. The
        /// one-cell engines are tied to combinations of free-spin and respin activity.
        /// </summary>
        protected override void DefineMapReels()
        {
            // A single respinActivity instance is shared by the strip mappings, by both composites
            // and, inverted, by the free-spin-only composite.
            var respinInactivity = new ReSpinsInactivityEngineDetector();
            var respinActivity = new ReSpinsActivityEngineDetector();
            var freeAndRespinActivity = new CompositeActivityEngineDetector(
                respinActivity, new FreeSpinsActivityEngineDetector());
            // Wraps the respin detector in InActivityEngineDetector and combines the result with a
            // free-spin detector, so this composite is tied to free spins outside respins.
            var freeSpinActivityWithInactiveRespin = new CompositeActivityEngineDetector(
                new InActivityEngineDetector(respinActivity),
                new FreeSpinsActivityEngineDetector());

            // Doubles both configured counts. For example, 5 reels and 3 lines give a 10 by 6
            // field, which fits four 5 by 3 blocks.
            var bigSize = new Size(ReelCount * 2, LineCount * 2);

            // The base engine occupies the top-left 5 by 3 block. It alone uses a real win-lines
            // mapping, WinLinesMapping(1, 50); all other engines use WinLinesMapping.Wrong.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 0, 5, 3),
                fieldSize: bigSize,
                winLinesMapping: new WinLinesMapping(1, 50),
                activityEngineDetector: respinInactivity
                ));
            // The twelve strips fill the four blocks one row each. Rows 0–2 at column 0 come
            // first, then rows 0–2 at column 5, then rows 3–5 at column 0, then rows 3–5 at column
            // 5.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 0, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 1, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 2, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            // Start of the top-right block's three rows.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 0, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 1, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 2, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            // Start of the bottom-left block's three rows.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 3, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 4, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(0, 5, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            // Start of the bottom-right block's three rows.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 3, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 4, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(5, 5, 5, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: respinActivity
            ));
            // Cell (1, 0) is mapped twice, here and below, with different detectors. This first
            // entry uses the free-spins-without-respins composite.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(1, 0, 1, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: freeSpinActivityWithInactiveRespin
            ));
            // This second mapping of cell (1, 0) and the three that follow share the
            // free-spin-and-respin composite. Their cells sit at x 1 or 6 and y 0 or 3, one column
            // into the top row of each block.
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(1, 0, 1, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: freeAndRespinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(6, 0, 1, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: freeAndRespinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(1, 3, 1, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: freeAndRespinActivity
            ));
            ReelMappings.Add(new MultiEngineReelMapping(
                engineBounds: new Rectangle(6, 3, 1, 1),
                fieldSize: bigSize,
                winLinesMapping: WinLinesMapping.Wrong,
                activityEngineDetector: freeAndRespinActivity
            ));
        }
    }
}
