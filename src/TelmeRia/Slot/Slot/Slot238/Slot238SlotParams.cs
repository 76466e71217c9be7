/*
 * Sets up the slot's reels as a single 5×3 mapping that covers the whole view and uses an
 * always-active engine detector. The graphics params list two scatter icon descriptors and one
 * wild, and both they and the resource convention factory use the multi-engine resource naming.
 * The scene version is V3.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238SlotParams : MultiEngineSlotParams
    {
        public Slot238SlotParams() : base(-1, -1)
        {
        }

        protected override Size ViewReelsSize => new Size(5, 3);
        public override SceneVersion SceneVersion => SceneVersion.V3;

        protected override void DefineSlotParams()
        {
            // The symbol graphics params are the only entry added here.
            Params.Add(GetSymbolGraphicsSlotParams());
        }

        private IGraphicsSlotParams GetSymbolGraphicsSlotParams()
        {
            return new DefaultGraphicsSlotParams
            {
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<ReelsEngine.IconDescr>
                {
                    new ReelsEngine.IconDescr(12, 1),
                    new ReelsEngine.IconDescr(13, 1)
                },
                WildIcons = new List<ReelsEngine.IconDescr>
                {
                    new ReelsEngine.IconDescr(1, 1)
                }
            };
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new MultiEngineResourceNameConvention();
        }

        protected override void DefineMapReels()
        {
            // The mapping rectangle is built from ViewReelsSize, so changing that size resizes the
            // reel area and the mapping together.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(ViewReelsSize),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new AlwaysActiveEngineDetector()
                )
            );
        }
    }
}
