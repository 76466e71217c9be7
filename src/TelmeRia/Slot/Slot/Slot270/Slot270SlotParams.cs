/*
 * Defines the board for this slot: 5 reels by 4 rows, scatter icons 0 and 31, and wild icon 1. It
 * also adds a graphics parameter set with the same size but no special icons. A single reel
 * mapping covers the whole view with one always-active engine. No line model is supplied.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.Lines;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270SlotParams : MultiEngineSlotParams
    {
        public Slot270SlotParams() : base(-1, -1)
        {
        }

        public override SceneVersion SceneVersion => SceneVersion.V2;

        protected override Size ViewReelsSize => new Size(5, 4);

        protected override void DefineSlotParams()
        {
            // These constants must stay in step with ViewReelsSize, which is also 5 by 4.
            const int reelCount = 5;
            const int lineCount = 4;
            
            ReelCount = reelCount;
            LineCount = lineCount;
            
            ResourceConvention = new MultiEngineResourceNameConvention();

            BonusIcons = new List<IconDescr>();
            // Two scatter icon ids, 0 and 31, are declared. There is no bonus icon.
            ScatterIcons = new List<IconDescr>
            {
                new IconDescr(0, 1),
                new IconDescr(31, 1)
            };
            WildIcons = new List<IconDescr> {new IconDescr(1, 1)};

            Params.Add(GetSymbolGraphicsSlotParams());
        }
        
        /// <summary>
        /// The graphics parameters repeat the board size but leave the bonus, scatter and wild
        /// lists empty.
        /// </summary>
        private IGraphicsSlotParams GetSymbolGraphicsSlotParams()
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = 5,
                LineCount = 4,
                ResourceConvention = new MultiEngineResourceNameConvention(),
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>()
            };
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new MultiEngineResourceNameConvention();
        }

        protected override void DefineMapReels()
        {
            const int regularWinLinesCount = 1024;

            // One mapping takes the full 5x4 view as both its rectangle and its size. Win lines
            // run from 1 to 1024, and the detector marks the engine as always active.
            var regularReelsMapping = new MultiEngineReelMapping(new Rectangle(ViewReelsSize),
                ViewReelsSize,
                new WinLinesMapping(1, regularWinLinesCount),
                new AlwaysActiveEngineDetector());

            ReelMappings.Add(regularReelsMapping);
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // Returns null, so no line model object is created here.
            return null;
        }
    }
}
