/*
 * Describes this slot's layout for the multi-engine framework: V3 scenes, a round-icon footer, one
 * parameter set of 5 lines and 5 reels, and one reel mapping over a 5 by 5 area with an
 * always-active engine detector. No line model is created.
 */
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using TelmeRia.Slot.MultiEngine;
using Slots.Common.Machines;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot203
{
    internal class Slot203SlotParams : MultiEngineSlotParams
    {
        public Slot203SlotParams()
            : base(-1, -1)
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;

            FooterType = FooterType.RoundIcon;

            SuppressLinesChangedReDraw = true;
        }

        protected override void DefineSlotParams()
        {
            // Only one parameter set is added: five lines, five reels and the multi-engine
            // resource naming convention.
            Params.Add(GetSlotParams(5, 5));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams()
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
            };
        }

        protected override void DefineMapReels()
        {
            var mapReels = new Rectangle(0, 0, 5, 5);
            int engineIndex = TelmeRia.Shared.Utils.Pow(5, 5);
            // The Utils.Pow(5, 5) result goes into WinLinesMapping as its second argument,
            // alongside 1.
            var mapping = new WinLinesMapping(1, engineIndex);

            ReelMappings.Add(new MultiEngineReelMapping(mapReels, ViewReelsSize,
                mapping, new AlwaysActiveEngineDetector()));
        }

        protected override Size ViewReelsSize
        {
            get { return new Size(5, 5); }
        }

        public override TelmeRia.Core.Lines.ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            return null;
        }
    }
}
