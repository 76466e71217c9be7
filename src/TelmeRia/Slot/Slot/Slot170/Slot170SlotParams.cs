/*
 * Configures a five-reel, four-row slot built from six reel engines, whose parameter sets and reel
 * mappings pair up by index. The constructor hands the 5 by 4 size to the base and sets a respin
 * footer with no play button and no bonus icons. The first 4-row engine shows the grid outside
 * respins, four single-row engines each show one grid row during respins, and the last 4-row
 * engine stays active throughout and alone gets a win line range.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Slots.Common;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// Shared by the base constructor, ViewReelsSize and every engine parameter set, so each
        /// engine has five reels.
        /// </summary>
        const int ReelCount = 5;
        const int LineCount = 4;

        public Slot170SlotParams() : base(ReelCount, LineCount)
        {
            FooterType = FooterType.RespinWithoutPlayBtn;
            BonusIcons = new List<IconDescr>();
        }

        /// <summary>
        /// Every mapping places its engine within this full 5 by 4 view.
        /// </summary>
        protected override Size ViewReelsSize => new Size(ReelCount, LineCount);

        public override ContentSystem.Scenes.SceneVersion SceneVersion { get; set; } = ContentSystem.Scenes.SceneVersion.V3;

        /// <summary>
        /// The slot as a whole uses this convention, while each engine's parameter set uses its own
        /// multi-engine convention.
        /// </summary>
        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // Engine order matches the reel mappings: 0 is the 4-row main reels, 1 to 4 are single
            // rows, 5 is the 4-row animation engine.
            Params.Add(GetDefaultGraphicsSlotParam(4));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(4));
        }

        /// <summary>
        /// Only the row count differs between engines, so each one treats the scatter and the three
        /// wild ids the same way.
        /// </summary>
        DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = ReelCount,
                LineCount = rowsCount,
                ScatterIcons = new List<IconDescr> { new IconDescr(Slot170Constants.ScatterIconId, 1) },
                WildIcons = new List<IconDescr> { new IconDescr(Slot170Constants.WildIconId, 1), new IconDescr(Slot170Constants.StickyIconId, 1), new IconDescr(Slot170Constants.TrasformedWildIconId, 1) },
                BonusIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            // Main reels are active only outside respins, while the four row engines below are
            // active only during them.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsInactivityEngineDetector()));
            // The second rectangle value is the start row, so (0, 2, 5, 1) covers row 2 across all
            // five reels and drives engine 3.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 3, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, new ReSpinsActivityEngineDetector()));
            // Animation engine covers the whole grid, is always active and maps win lines 0 to 50.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize, new WinLinesMapping(0, 50), new AlwaysActiveEngineDetector()));
        }
    }
}
