/*
 * Configures a 5x4 view that is shared by five reel engines. The first engine has 5 reels and 4
 * rows, covers the whole view and uses win lines. It is active through an InActivityEngineDetector
 * that wraps the respin detector. The other four engines have 5 reels and 1 row each and cover
 * rows 0 to 3 of the same view. They use the respin detector directly and WinLinesMapping.Wrong.
 * DefineSlotParams and DefineMapReels add their entries in the same order: the 4-row engine first,
 * then the single rows.
 */
namespace TelmeRia.Slot.Slot.Slot197
{
    using System.Collections.Generic;
    using MultiEngine;
    using MultiEngine.ActivityDetectors;
    using ReelsEngine;
    using SlotCommon;
    using Slot141.Engine;

    internal class Slot197SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// One detector instance is shared by all five mappings: it is wrapped for the main engine
        /// and used directly for the row engines, so both groups follow the same detector state.
        /// </summary>
        private readonly IActivityEngineDetector _respinDetector;

        protected override Monosyne.Size ViewReelsSize => new Monosyne.Size(5, 4);

        public Slot197SlotParams(IActivityEngineDetector respinDetector) : base(5, 4)
        {
            _respinDetector = respinDetector; 
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
            FooterType = FooterType.Graphics;
            BonusIcons = new List<IconDescr>();
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // The first entry gets 4 rows, for the full-grid engine. The next four get 1 row each,
            // for the row engines.
            Params.Add(GetDefaultGraphicsSlotParam(4));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
        }

        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = rowsCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr> { new IconDescr(2, 1) },
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            var subViewSize = new Monosyne.Size(5, 1);
            // Rectangle(0, 0, 5, 4) spans the whole 5x4 view for the main engine.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Monosyne.Rectangle(0, 0, 5, 4),
                ViewReelsSize,
                new WinLinesMapping(1, 50),
                new InActivityEngineDetector(_respinDetector)
            ));

            // Each row engine covers Rectangle(0, row, 5, 1) with row going from 0 to 3, so
            // together they tile the same area as the main engine.
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 0, 5, 1), subViewSize, WinLinesMapping.Wrong, _respinDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 1, 5, 1), subViewSize, WinLinesMapping.Wrong, _respinDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 2, 5, 1), subViewSize, WinLinesMapping.Wrong, _respinDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Monosyne.Rectangle(0, 3, 5, 1), subViewSize, WinLinesMapping.Wrong, _respinDetector));
        }
    }
}
