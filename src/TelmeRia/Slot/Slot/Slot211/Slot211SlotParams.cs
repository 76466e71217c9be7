/*
 * Layout parameters for this slot: a V3 scene with a big-lines footer and a 5 by 3 view. One
 * graphics parameter set and one reel mapping are defined, and the mapping covers the whole view.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot211;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot211
{
    class Slot211SlotParams: MultiEngineSlotParams
    {
        protected override Size ViewReelsSize { get; } = new Size(5, 3);
        public override SceneVersion SceneVersion => SceneVersion.V3;
        
        public Slot211SlotParams() : base(-1, -1)
        {
            FooterType = FooterType.BigLinesSet;
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetSlotParams(3, 5));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = lineCount, ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            // A rectangle at the origin spanning 5 by 3 equals ViewReelsSize, so this single
            // engine owns every view cell. The detector used is the always-active kind.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), new AlwaysActiveEngineDetector()));
        }
    }
}
