/*
 * Configures Slot112 as a multi-engine slot viewed as a 5×4 grid. It has four one-row, five-reel
 * engines plus a fifth engine of five reels and four rows that covers the whole grid. At slot
 * level, icon 11 is the scatter and icon 0 is the wild, and there are no bonus icons.
 * DefineSlotParams and DefineMapReels fill their lists in the same order: the four row engines
 * first, then the full-grid engine. Keep that order in both when adding or removing an engine.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot112
{
    internal class Slot112SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        protected override Size ViewReelsSize => new Size(5, 4);

        public Slot112SlotParams() : base(4, 5, 4)
        {
            FooterType = FooterType.Scatter;
            ScatterIcons = new List<IconDescr> { new IconDescr(11) };
            WildIcons = new List<IconDescr> { new IconDescr(0) };
            BonusIcons = new List<IconDescr>();
            SceneVersion = SceneVersion.V3;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceWithOldPaytableNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // The first four entries are the single-row engines, one per grid row.
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            // The last entry is the full-grid engine, with all four rows.
            Params.Add(GetDefaultGraphicsSlotParam(4));
        }

        /// <summary>
        /// rowsCount becomes LineCount: 1 for each row engine and 4 for the full-grid engine. Every
        /// engine gets five reels and the same scatter, wild and empty bonus lists.
        /// </summary>
        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = rowsCount,
                ScatterIcons = new List<IconDescr> { new IconDescr(11, 1) },
                WildIcons = new List<IconDescr> { new IconDescr(0, 1) },
                BonusIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            // Each row engine covers all five columns of one grid row: here, row 0 with height 1.
            // Row engines take WinLinesMapping.Wrong, so only the full-grid engine gets a line
            // mapping.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, null));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, null));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, null));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 3, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, null));
            // The full-grid rectangle spans the whole 5×4 view and is the only mapping given
            // WinLinesMapping(0, 40).
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize, new WinLinesMapping(0, 40), null));
        }
    }
}
