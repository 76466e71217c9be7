/*
 * Sets up the slot as one 5 by 3 reel engine on V3 scenes. It defines one default graphics
 * parameter set with wild id 1 and scatter id 12. It maps the whole grid to a single always-active
 * engine and enumerates icons over a fixed 5 by 3 grid.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;
namespace TelmeRia.Slot.Slot.Slot240
{
    public class Slot240SlotParams : MultiEngineSlotParams
    {
        public Slot240SlotParams():
            base(5, 3)
        {
            SceneVersion = SceneVersion.V3;
        }
        protected override Size ViewReelsSize => new Size(5, 3);

        protected override void DefineSlotParams()
        {
            Params.Add(GetDefaultGraphicsSlotParam());
        }

        protected override void DefineMapReels()
        {
            // One mapping covers the whole 5 by 3 rectangle, and its detector keeps the engine
            // active on every spin.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1,50),
                new AlwaysActiveEngineDetector()));
        }

        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam()
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = 3,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr> { new IconDescr(1, 1) },
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<IconDescr> { new IconDescr(12, 1) },
                SuperSymbols = new List<Symbol> { }
            };
        }

        /// <summary>
        /// The engine index and the requested columns and rows are ignored, and a 5 by 3 enumerator
        /// is always returned.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new DefaultIconEnumerator(5, 3);
        }
    }

    
}
