/*
 * Configures a five-engine slot on a 5x3 view. Engine 0 covers the whole grid for regular play.
 * Engines 1 to 3 each cover one row for respins. Engine 4 covers the whole grid, is always active
 * and carries the win lines. DefineSlotParams and DefineMapReels must list the engines in the same
 * order, because other components read Params[i] by engine index.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot137
{
    internal class Slot137SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        public override SceneVersion SceneVersion { get; set; } = SceneVersion.V3;

        public Slot137SlotParams()
            : base(4, 5, 3)
        {
            FooterType = FooterType.Counter;
            BonusIcons = new List<IconDescr>();
        }

        public override IResourceNameConvention CreateResourceConvention() => new SeparatedResourceNameConvention();

        /// <summary>
        /// There is one entry per engine, in engine order. The row counts 3, 1, 1, 1, 3 match the
        /// heights of the rectangles in DefineMapReels.
        /// </summary>
        protected override void DefineSlotParams()
        {
            Params.Add(GetDefaultGraphicsSlotParam(3));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(3));
        }

        /// <summary>
        /// Every engine uses 5 reels and shares the same scatter icon (id 1) and wild icon (id 2).
        /// Only the row count differs between engines.
        /// </summary>
        protected DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount) =>
            new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = rowsCount,
                ScatterIcons = new List<IconDescr> { new IconDescr(1, 1) },
                WildIcons = new List<IconDescr> { new IconDescr(2, 1) },
                BonusIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };

        protected override void DefineMapReels()
        {
            // One respin detector instance is shared by the three single-row engines, so they are
            // judged active or inactive together.
            var respin = CreateRespinActivityDetector();
            // Each rectangle is read as x, y, width, height on the view grid. Here (0,0,5,3) is
            // the full grid, while (0,1,5,1) is just the middle row.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, WinLinesMapping.Wrong, CreateRegularActivityDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respin));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respin));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respin));
            // Only this full-grid engine is given a real win-line mapping. The others use
            // WinLinesMapping.Wrong.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize,
                new WinLinesMapping(0, 50),
                new AlwaysActiveEngineDetector()));
        }

        /// <summary>
        /// Both detector factories are virtual so a derived slot can swap the activity rules
        /// without redefining the mappings.
        /// </summary>
        protected virtual IActivityEngineDetector CreateRegularActivityDetector() => new ReSpinsInactivityEngineDetector();

        protected virtual IActivityEngineDetector CreateRespinActivityDetector() => new ReSpinsActivityEngineDetector();

        protected override Size ViewReelsSize => new Size(5, 3);
    }
}
