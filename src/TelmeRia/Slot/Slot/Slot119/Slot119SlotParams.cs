using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot119
{
    /// <summary>
    /// The regular engine and the four free-spin engines (Slot119Helper.FreeEnginesCount), each 5 by 3.
    /// As in Slot153, which copies this machine: engine 0 plays outside free spins; engine 1 shares its
    /// block during free spins, and the others fill a grid two blocks wide, here two rows, so the view
    /// is 10 by 6.
    /// </summary>
    internal class Slot119SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// Win lines of each engine; Slot153's value, as nothing of this machine names it.
        /// </summary>
        private const int WinLinesCount = 40;

        protected override Size ViewReelsSize { get { return new Size(Slot119Helper.ReelCount * 2, Slot119Helper.LineCount * 2); } }

        public Slot119SlotParams()
            : base(Slot119Helper.ReelCount, Slot119Helper.LineCount)
        {
            SceneVersion = SceneVersion.V3;
        }

        protected override void DefineSlotParams()
        {
            for (var i = 0; i < Slot119Helper.FreeEngineStartIndex + Slot119Helper.FreeEnginesCount; i++)
            {
                Params.Add(new DefaultGraphicsSlotParams
                {
                    LineCount = Slot119Helper.LineCount,
                    ReelCount = Slot119Helper.ReelCount,
                    ResourceConvention = new MultiEngineResourceNameConvention()
                });
            }
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot119IconEnumerator(slotColumns, slotRows, Slot119Helper.FreeSpinsWildIconId);
        }

        protected override void DefineMapReels()
        {
            const int reelCount = Slot119Helper.ReelCount;
            const int lineCount = Slot119Helper.LineCount;
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, reelCount, lineCount), ViewReelsSize, new WinLinesMapping(1, WinLinesCount),
                new FreeSpinsInactivityEngineDetector()));
            for (var i = 0; i < Slot119Helper.FreeEnginesCount; i++)
            {
                ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(reelCount * (i % 2), lineCount * (i / 2), reelCount, lineCount), ViewReelsSize,
                    new WinLinesMapping(1 + WinLinesCount * i, WinLinesCount), new FreeSpinsActivityEngineDetector()));
            }
        }
    }
}
