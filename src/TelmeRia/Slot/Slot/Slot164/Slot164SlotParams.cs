/*
 * Defines the reel layout for a slot that runs ten reel engines, each five reels by four lines, on
 * a 10-by-8 view. DefineSlotParams adds ten identical graphics entries and DefineMapReels adds ten
 * mappings, one per engine in the same order. Engine 0 uses the free-spins inactivity detector.
 * Engines 1 to 9 use the activity detector and form groups of two, three and four quadrants. Every
 * engine gets an icon enumerator built with the wild reel icon id and the shared wild-reels table.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot164
{
    internal class Slot164SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// Icon id handed to every engine's icon enumerator together with the wild-reels table.
        /// </summary>
        private const int WildReelIconId = 13;

        private const int LinesCount = 4;
        private const int ReelsCount = 5;

        private readonly List<List<int>> _wildReelsTable;

        /// <summary>
        /// 10 by 8 holds two five-reel columns by two four-line rows, which matches the quadrant
        /// rectangles in DefineMapReels.
        /// </summary>
        protected override Size ViewReelsSize { get; } = new Size(10, 8);

        public Slot164SlotParams(List<List<int>> wildReelsTable) : base(ReelsCount, LinesCount)
        {
            _wildReelsTable = wildReelsTable;
            SceneVersion = SceneVersion.V2;
            ShowFooterInMiniGame = false;
        }

        /// <summary>
        /// Ten entries, matching the ten reel mappings one per engine; the two lists keep the same
        /// count.
        /// </summary>
        protected override void DefineSlotParams()
        {
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());

            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
            Params.Add(GetSlotParams());
        }

        private DefaultGraphicsSlotParams GetSlotParams()
        {
            // Each call builds a new instance, so no two engines share a params object.
            return new DefaultGraphicsSlotParams
            {
                LineCount = LinesCount,
                ReelCount = ReelsCount,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// The enumerator is built the same way for every engine index, varying only with the given
        /// columns and rows.
        /// </summary>
        protected override ReelsEngine.IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot164IconEnumerator(slotColumns, slotRows, WildReelIconId, _wildReelsTable);
        }

        /// <summary>
        /// The first argument of WinLinesMapping steps by 40 across quadrants: 1 for top-left, 41
        /// for top-right, 81 for bottom-left and 121 for bottom-right.
        /// </summary>
        protected override void DefineMapReels()
        {
            // Engine 0 covers the top-left quadrant and is the only engine with the inactivity
            // detector.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new FreeSpinsInactivityEngineDetector()
                ));

            // Engines 1 and 2 form the two-quadrant group: top-left and top-right.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(5, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(41, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            // Engines 3 to 5 form the three-quadrant group: top-left, top-right and bottom-left.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(5, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(41, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 4, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(81, 40),
                    new FreeSpinsActivityEngineDetector()
                ));


            // Engines 6 to 9 form the four-quadrant group, covering all quadrants.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(1, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(5, 0, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(41, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(0, 4, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(81, 40),
                    new FreeSpinsActivityEngineDetector()
                ));

            // The bottom-right quadrant appears only in the four-quadrant group and is the only
            // one starting at 121.
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    new Rectangle(5, 4, 5, 4),
                    ViewReelsSize,
                    new WinLinesMapping(121, 40),
                    new FreeSpinsActivityEngineDetector()
                ));
        }
    }
}
