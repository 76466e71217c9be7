/*
 * Describes this game's reel layout: one 5-by-3 default-graphics grid using the multi-engine
 * resource naming, mapped as a single engine over the whole view. It also sets the scene version
 * and a footer type that shows wins and free spins.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223SlotParams : MultiEngineSlotParams
    {
        protected override Size ViewReelsSize => new Size(Slot223Constants.ReelCount, Slot223Constants.LineCount);
        public override SceneVersion SceneVersion => SceneVersion.V3;

        public Slot223SlotParams() : base(-1, -1)
        {
            FooterType = FooterType.Footer_WinOnly_Freespins;
        }

        protected override void DefineSlotParams()
        {
            // Params gets exactly one entry here, for the 3-row by 5-reel grid.
            Params.Add(GetSlotParams(Slot223Constants.LineCount, Slot223Constants.ReelCount));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            // The geometry starts at reel 0, row 0 and spans 5 by 3, equal to the view size, so
            // the one engine fills the whole view. The activity detector keeps it always active.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, Slot223Constants.ReelCount, Slot223Constants.LineCount),    //geometry
                ViewReelsSize,                                                                  //sceneSize
                new WinLinesMapping(1, Slot223Constants.WinLinesCount),   //winLines
                new AlwaysActiveEngineDetector()                                                //activityDetector
                ));
        }
    }
}
