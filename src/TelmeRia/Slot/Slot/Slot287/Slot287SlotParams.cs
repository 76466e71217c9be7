/*
 * Configures the Slot287 multi-engine layout: the graphics params for each engine, the area of the
 * 5x3 view each engine covers, and the activity detectors that govern each mapping.
 * DefineSlotParams and DefineMapReels each add eight entries, and entry n of the first has the
 * same reel and row counts as mapping n of the second. The response provider and Slot287 config
 * are kept only to build the icon enumerator. The Slot204 respin detector wrapped in the
 * constructor drives the three single-row mappings and the regular mapping.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot204;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot287
{
    internal class Slot287SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        private readonly Slot287Config _config;

        /// <summary>
        /// Size of the full view that every mapping's rectangle is placed in.
        /// </summary>
        protected override Size ViewReelsSize => new() { Width = 5, Height = 3 };

        public override SceneVersion SceneVersion { get; set; } = SceneVersion.V2;

        private readonly IActivityEngineDetector _respinDetector;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot287SlotParams(
            Slot204BaseRespinDetector baseRespinDetector,
            IResponseProvider<SpinResponse> response,
            Slot287Config config) : base(-1, 5, 3)
        {
            FooterType = FooterType.MegaJackpot;
            // The top-level scatter list holds icon ids 1 and 21, the same ids the regular and
            // giant engine params below use as scatters.
            BonusIcons = new List<IconDescr>();

            // Built once and shared, so the regular mapping and the three row mappings all read
            // the same detector instance.
            _respinDetector = new Slot204RespinActivityEngineDetector(baseRespinDetector);
            ScatterIcons = new List<IconDescr>()
            {
                new(1, 1),
                new(21, 1)
            };
            _response = response;
            _config = config;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
        protected override void DefineSlotParams()
        {
            // Order: a 3-row engine, three 1-row engines, another 3-row engine, the 1x1 giant
            // engine, then two 1x3 engines. This matches the mapping sizes in DefineMapReels.
            Params.Add(GetDefaultGraphicsSlotParam(3));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(3));
            Params.Add(CreateGiantReelSlotParams());
            Params.Add(CreateRegularFreeSpinsSlotParams());
            Params.Add(CreateRegularFreeSpinsSlotParams());
        }

        /// <summary>
        /// All 5-reel engines share scatter id 1 and wild id 2; only the row count varies.
        /// </summary>
        protected DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams()
            {
                ReelCount = 5,
                LineCount = rowsCount,
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>()
                {
                    new(1, 1)
                },
                WildIcons = new List<IconDescr>()
                {
                    new(2, 1)
                },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// Single-cell engine whose scatter and wild ids (21 and 22) differ from those of the
        /// 5-reel engines.
        /// </summary>
        private IGraphicsSlotParams CreateGiantReelSlotParams()
        {
            return new DefaultGraphicsSlotParams()
            {
                ReelCount = 1,
                LineCount = 1,
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>()
                {
                    new(21, 1)
                },
                WildIcons = new List<IconDescr>()
                {
                    new (22, 1)
                },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// One reel of three rows; both 1x3 engines are built from this method.
        /// </summary>
        private IGraphicsSlotParams CreateRegularFreeSpinsSlotParams()
        {
            return new DefaultGraphicsSlotParams()
            {
                ReelCount = 1,
                LineCount = 3,
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>()
                {
                    new(1, 1)
                },
                WildIcons = new List<IconDescr>()
                {
                    new(2, 1)
                },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            var respinDetector = _respinDetector;
            // Combines an InActivityEngineDetector over respins and free spins with a plain
            // free-spins detector; this one instance serves the last three mappings.
            var baseActivityDetector = new CompositeActivityEngineDetector(
                new InActivityEngineDetector(new ReSpinsActivityEngineDetector(), new FreeSpinsActivityEngineDetector()), 
                new FreeSpinsActivityEngineDetector());

            // Whole 5x3 area, governed by the detector from CreateRegularActivityDetector.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Monosyne.Rectangle(0, 0, 5, 3), ViewReelsSize, WinLinesMapping.Wrong,
                CreateRegularActivityDetector()));
            // Rows 0, 1 and 2 each get a 5x1 strip, and all three share the respin detector.
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinDetector));
            // The only mapping with a real WinLinesMapping (0, 50); it uses
            // AlwaysActiveEngineDetector instead of a state-based detector.
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(0, 50), new AlwaysActiveEngineDetector()));

            var respinReelSize = new Size(1, 3);
            // A 1x1 cell at reel 1, row 0, sized like the giant engine params.
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(new Vector2D(1, 0), 
                    new Size(1, 1)), 
                new Size(1, 1), WinLinesMapping.Wrong, 
                baseActivityDetector));
            // 1x3 columns at reel 0 here and at reel 4 below, each sized like the regular
            // free-spins params.
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(Vector2D.Zero, 
                    respinReelSize), 
                respinReelSize, WinLinesMapping.Wrong, 
                baseActivityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(new Vector2D(4, 0), 
                    respinReelSize), 
                respinReelSize, WinLinesMapping.Wrong, 
                baseActivityDetector));
        }

        protected override DefaultReelsConfig CreateReelsConfig(int engineIndex, GameComponent iconHolder,
            Vector2D symbolSize, IGraphicsSlotParams currentParams)
        {
            // The reel area is the symbol size times the reel and row counts, placed at the icon
            // holder's position. A 100x80 symbol with 5 reels and 3 rows gives 500x240, while the
            // 1x1 engine gives 100x80.
            return new DefaultReelsConfig(iconHolder.GetTransformModel().Position,
                new Vector2D(symbolSize.X * currentParams.ReelCount, symbolSize.Y * currentParams.LineCount),
                symbolSize, currentParams.ReelCount, currentParams.LineCount);
        }

        private IActivityEngineDetector CreateRegularActivityDetector()
        {
            // Wraps the free-spins detector and the shared respin detector in an
            // InActivityEngineDetector.
            return new InActivityEngineDetector(
                new FreeSpinsActivityEngineDetector(), _respinDetector);
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // Each call creates a new enumerator, but all of them share the same response provider
            // and the same Slot287 respin and common config.
            return new Slot287IconEnumerator(_response, _config.Respins, _config.Common);
        }
    }
}
