/*
 * Describes the machine for a V3-scene slot: graphics params that name the scatter and bonus
 * icons, a resource naming convention, one reel mapping over the visible grid, and no line model.
 * The graphics params and CreateResourceConvention each create their own
 * MultiEngineResourceNameConvention instance.
 */
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Components;
using TelmeRia.Core.Lines;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using SlotSceneVersion = ContentSystem.Scenes.SceneVersion;

namespace TelmeRia.Slot.Slot.Slot249
{
    /// <summary>
    /// Layout of a 5-reel, 4-row grid with one reel mapping that is always active.
    /// </summary>
    class Slot249SlotParams : MultiEngineSlotParams
    {
        public override SlotSceneVersion SceneVersion => SlotSceneVersion.V3;

        /// <summary>
        /// Five reels by four visible rows.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 4);

        public Slot249SlotParams() : base(-1, -1)
        {
        }

        protected override void DefineSlotParams()
        {
            this.Params.Add(this.GetSymbolGraphicsSlotParams());
        }

        private IGraphicsSlotParams GetSymbolGraphicsSlotParams()
        {
            // The scatter icons are ids 1 and 19 and the bonus icon is id 14, each passed with 1
            // as the second IconDescr argument.
            return new DefaultGraphicsSlotParams()
            {
                ResourceConvention = new MultiEngineResourceNameConvention(),
                LineCount = 4,
                ScatterIcons = new List<IconDescr>() { new IconDescr(1, 1), new IconDescr(19, 1) },
                BonusIcons = new List<IconDescr>() { new IconDescr(14, 1) }
            };
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new MultiEngineResourceNameConvention();
        }

        protected override void DefineMapReels()
        {
            // Four positions on each of five reels gives 4^5 = 1024 combinations.
            int combinationCount = Utils.Pow(4, 5);

            // The rectangle and size both come from ViewReelsSize, so the mapping covers every
            // visible cell; combinationCount above is computed on its own, so a grid change needs
            // it updated too.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(ViewReelsSize), 
                ViewReelsSize, new WinLinesMapping(1, combinationCount), 
                new AlwaysActiveEngineDetector()));
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // No line model is created for this slot.
            return null;
        }
    }
}
