/*
 * Describes a 5-by-4 multi-engine layout with six engines: a full 4-row engine, four single-row
 * engines and a second full 4-row engine. DefineSlotParams and DefineMapReels add entries in the
 * same order, so each graphics entry's row count matches the height of the mapping rectangle at
 * the same position. The mappings give each engine its area of the view and an activity detector.
 */
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Setting params for the slot 178
    /// </summary>
    internal class Slot178SlotParams : MultiEngineSlotParams
    {
        protected override Size ViewReelsSize => new Size(5, 4);

        public Slot178SlotParams() : base(5, 4)
        {
            FooterType = FooterType.Slot;
            SceneVersion = SceneVersion.V3;
            BonusIcons = new List<IconDescr>();
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // Row counts 4, 1, 1, 1, 1, 4 line up with the mapping heights 4, 1, 1, 1, 1, 4 below.
            Params.Add(GetDefaultGraphicsSlotParam(4));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(4));
        }
        
        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            // Every engine gets the same five reels, the same scatter and wild descriptors and a
            // fresh MultiEngineResourceNameConvention.
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = rowsCount,
                ScatterIcons = new List<IconDescr> {new IconDescr(1, 1)},
                WildIcons = new List<IconDescr> {new IconDescr(2, 1), new IconDescr(33, 1)},
                BonusIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            // First engine: the whole 5x4 view, no win lines, with a
            // ReSpinsInactivityEngineDetector.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize,
                WinLinesMapping.Wrong, new ReSpinsInactivityEngineDetector()));
            // Engines 1 to 4 each cover one row, at y 0, 1, 2 and 3, each with a
            // ReSpinsActivityEngineDetector.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize,
                WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize,
                WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize,
                WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 3, 5, 1), ViewReelsSize,
                WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            // Last engine: the whole view again, always active, and the only mapping given a
            // WinLinesMapping other than Wrong.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize,
                new WinLinesMapping(0, 50), new AlwaysActiveEngineDetector()));
        }
    }
}
