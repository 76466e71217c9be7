/*
 * Describes the slot's single 5-reel, 3-row layout: reel and row counts, resource naming, scatter
 * and wild icon lists, one graphics params entry and one reel mapping. DefineSlotParams fills the
 * slot-level settings and adds the graphics params to Params. DefineMapReels adds a mapping that
 * covers the whole 5 by 3 view.
 */
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot276
{
    public class Slot276SlotParams : MultiEngineSlotParams
    {
        public override SceneVersion SceneVersion => SceneVersion.V2;
        /// <summary>
        /// DefineMapReels uses this both as the mapped rectangle and as the view size, so changing
        /// it reshapes the mapping.
        /// </summary>
        protected override Monosyne.Size ViewReelsSize => new Monosyne.Size(5,3);

        public Slot276SlotParams() : base(-1, -1)
        {
        }

        protected override void DefineSlotParams()
        {
            ReelCount = 5;
            LineCount = 3;
            ResourceConvention = new MultiEngineResourceNameConvention();
            BonusIcons = new List<IconDescr>();
            ScatterIcons = new List<IconDescr>{new IconDescr(1, 1), new IconDescr(34, 1) };
            WildIcons = new List<IconDescr> { new IconDescr(2, 33) };
            Params.Add(GetSymbolGraphicsSlotParams());
        }
        /// <summary>
        /// The icon lists are built as new instances here, separate from the ones set in
        /// DefineSlotParams.
        /// </summary>
        private IGraphicsSlotParams GetSymbolGraphicsSlotParams()
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = 3,
                ResourceConvention = new MultiEngineResourceNameConvention(),
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr> { new IconDescr(1, 1), new IconDescr(34, 1) },
                WildIcons = new List<IconDescr> { new IconDescr(2, 1) }
            };
        }
        public override IResourceNameConvention CreateResourceConvention()
        {
            return new MultiEngineResourceNameConvention();
        }
        protected override void DefineMapReels()
        {
            // 3 raised to 5 gives 243, the number of ways to take one of 3 rows on each of 5
            // reels.
            var combinationsCount = TelmeRia.Shared.Utils.Pow(3, 5);
            ReelMappings.Add(
                new MultiEngineReelMapping(new Monosyne.Rectangle(ViewReelsSize), ViewReelsSize, new WinLinesMapping(1, combinationsCount) ,new AlwaysActiveEngineDetector()));
        }
        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            return null;
        }
    }
}
