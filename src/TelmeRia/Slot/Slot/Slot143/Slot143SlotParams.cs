/*
 * Configures the two-engine layout for this slot. The constructor sets the machine-wide scatter
 * ids 1 and 19 and the wild ids 2, 13, 14, 17 and 18. `DefineSlotParams` then adds one graphics
 * parameter set per engine, each with the same wilds and its own single scatter. `DefineMapReels`
 * maps both engines onto the same full view grid. Each engine gets its own win-line mapping and
 * its own free-spins detector. Both engines use the same icon enumerator type.
 */
using System.Collections.Generic;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Monosyne;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using ContentSystem.Scenes;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Rectangle = Monosyne.Rectangle;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143SlotParams : MultiEngineSlotParams
    {
        public Slot143SlotParams() : base(6, 7)
        {
            BonusIcons = new List<IconDescr>();
            ResourceConvention = new MultiEngineResourceNameConvention();
            WildEnumerator = new FullReelWildEnumerator(ReelCount);
            ScatterIcons = new List<IconDescr> { new IconDescr(1, 1), new IconDescr(19, 1) };
            WildIcons = new List<IconDescr> { new IconDescr(2, 1), new IconDescr(13, 1)
                , new IconDescr(14, 1),  new IconDescr(17, 1), new IconDescr(18, 1) };
            SceneVersion = SceneVersion.OLD_SCENE_VERSION;
        }

        protected override void DefineSlotParams()
        {
            // Engine indices 0 and 1 pick their scatter from `Slot143Constants.ScatterIds`, so
            // that array needs at least two entries.
            Params.Add(GetSlotParams(LineCount, ReelCount, 0));
            Params.Add(GetSlotParams(LineCount, ReelCount, 1));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int rowsCount, int reelCount, int engineIndex)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = rowsCount,
                ReelCount = reelCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
                WildEnumerator = new FullReelWildEnumerator(this.ReelCount),
                ScatterIcons = new List<IconDescr> { new IconDescr(Slot143Constants.ScatterIds[engineIndex], 1) },
                WildIcons = new List<IconDescr> {
					new IconDescr(2, 1),
					new IconDescr(13, 1),
					new IconDescr(14, 1),
					new IconDescr(17, 1),
					new IconDescr(18, 1)
				}
            };
        }

        protected override void DefineMapReels()
        {
            // Both engines cover the whole reel grid starting at the origin, so neither engine is
            // a sub-area of the other.
            var bottomEngineReels = new Rectangle(0, 0, ReelCount, LineCount);
            var topEngineReels = new Rectangle(0, 0, ReelCount, LineCount);

            // The mappings are added in the same order as the two entries in `DefineSlotParams`.
            // The first pairs with an inactivity detector and the second with an activity
            // detector.
            ReelMappings.Add(new MultiEngineReelMapping(
                bottomEngineReels, ViewReelsSize, new WinLinesMapping(1, 160), new FreeSpinsInactivityEngineDetector()));
            ReelMappings.Add(new MultiEngineReelMapping(
                topEngineReels, ViewReelsSize, new WinLinesMapping(157, 159), new FreeSpinsActivityEngineDetector()));
        }

        protected override Size ViewReelsSize => new Size(ReelCount, LineCount);

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // `engineIndex` is ignored here, so both engines get the same kind of enumerator,
            // sized only by the column and row counts.
            return new Slot143IconEnumerator(slotColumns, slotRows);
        }
    }
}
