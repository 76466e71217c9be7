/*
 * Declares the game's single reel layout: one engine with five reels of three rows, its scatter,
 * bonus and wild icon ids, and a reel mapping that shows the whole engine and passes 1 and 30 to
 * its win-line mapping.
 */
using System.Collections.Generic;
using System.Linq;
using ContentSystem.Scenes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot142
{
    internal class Slot142SlotParams : MultiEngineSlotParams
    {
        public Slot142SlotParams() : base(-1, -1)
        {
            FooterType = SlotCommon.FooterType.Win_Summarize;
            SceneVersion = SceneVersion.V3;
        }

        protected override void DefineSlotParams()
        {
            // Only one parameter set is added, with 3 lines and 5 reels, which matches
            // ViewReelsSize.
            Params.Add(GetSlotParams(3, 5));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(1, 1), //Scatter
                    new IconDescr(14, 1), //Red Scatter
                },
                BonusIcons = new List<IconDescr>
                {
                    new IconDescr(0, 1), //Bonus
                    new IconDescr(13, 1), //Red Bonus
                },
                WildIcons = Enumerable.Range(15, 9).Select(x => new IconDescr(x, 1)).ToList(),

                ResourceConvention = new MultiEngineResourceNameConvention(),
                SceneVersion = SceneVersion
            };
        }

        protected override void DefineMapReels()
        {
            // The rectangle covers all 5x3 cells of the single engine.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, 5, 3),
                ViewReelsSize,
                new WinLinesMapping(1, 30),
                new AlwaysActiveEngineDetector()
                ));
        }

        /// <summary>
        /// Five reels by three rows; this must agree with the mapping rectangle and the reel and
        /// line counts above.
        /// </summary>
        protected override Size ViewReelsSize
        {
            get { return new Size(5, 3); }
        }
    }
}
