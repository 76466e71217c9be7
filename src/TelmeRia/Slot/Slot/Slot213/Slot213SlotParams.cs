/*
 * Gives the multi-engine base class one parameter set and one reel mapping, both shaped to the 5
 * by 4 view in ViewReelsSize. The constructor sets a large footer and V2 scenes. The slot as a
 * whole uses SeparatedResourceNameConvention, while the engine's parameter set uses
 * MultiEngineResourceNameConvention.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot213
{
    /// <summary>
    /// Single engine of 5 reels by 4 lines with win lines 1 to 50.
    /// </summary>
    internal class Slot213SlotParams : MultiEngineSlotParams
    {
        public Slot213SlotParams() : base(-1, -1)
        {
            FooterType = FooterType.Large;
            SceneVersion = SceneVersion.V2;
        }

        /// <summary>
        /// This is the same 5 by 4 shape passed to GetSlotParams and used for the Rectangle in
        /// DefineMapReels, so the three should be changed together.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 4);

        protected override void DefineSlotParams()
        {
            // Arguments are line count then reel count: 4 lines, 5 reels.
            Params.Add(GetSlotParams(4, 5));
        }

        protected override void DefineMapReels()
        {
            // One engine covering the whole 5 x 4 grid from the origin, never switched off.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize,
                new WinLinesMapping(1, 50), new AlwaysActiveEngineDetector()));
        }

        /// <summary>
        /// This differs from the MultiEngineResourceNameConvention that GetSlotParams assigns to
        /// the engine's own parameters.
        /// </summary>
        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// The super, wild and bonus icon lists start empty, and only the two scatter descriptors
        /// are filled in. SceneVersion repeats the value set in the constructor.
        /// </summary>
        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams()
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
                SuperSymbols = new List<Symbol>(),
                WildIcons = new List<IconDescr>(),
                BonusIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>() { new IconDescr(1, 1), new IconDescr(18, 1) },
                SceneVersion = SceneVersion.V2
            };
        }
    }
}
