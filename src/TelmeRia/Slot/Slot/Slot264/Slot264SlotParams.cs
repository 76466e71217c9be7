/*
 * Configures the multi-engine reel layout for this slot. It defines two full base-game engines
 * side by side and six one-line respin engines, all mapped onto one shared grid. Both
 * DefineSlotParams and DefineMapReels list the two base entries first and the six single-line
 * entries after them, in the same order. Every engine uses an icon enumerator that applies the
 * smart-fake-reels icon replacements.
 */
using ZALVETIA.Common.UI.WindowsManager;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;
using Slots.Common.IoC.Builders;
using TelmeRia.Core;
using Slots.Common;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Scene;
using Slots.Common.BuildersContainer;
using Slots.Common.Cache;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot264
{
    internal class Slot264SlotParams : MultiEngineSlotParams
    {
        private readonly Slot264Config _slotConfig;
        private readonly ISlot262SmartFakeReelsConfig _smartFakeReelsConfig;

        public override SceneVersion SceneVersion => SceneVersion.V3;

        /// <summary>
        /// The visible size is that of one base engine, not of the whole doubled grid.
        /// </summary>
        protected override Size ViewReelsSize => new Size(_slotConfig.Regular.ReelCount, _slotConfig.Regular.LineCount);

        public Slot264SlotParams(Slot264Config slotConfig, ISlot262SmartFakeReelsConfig smartFakeReelsConfig)
            : base(slotConfig.Regular.ReelCount, slotConfig.Regular.LineCount)
        {
            _smartFakeReelsConfig = smartFakeReelsConfig;
            _slotConfig = slotConfig;
            UseGlobalProviderFactory = true;
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // The engine index and passed sizes are ignored, so every engine gets an enumerator
            // sized to the regular reel and line counts.
            return new Slot264IconEnumerator(ReelCount, LineCount, _smartFakeReelsConfig);
        }

        private IGraphicsSlotParams GetBaseGameParams(int reelsCount, int linesCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// A respin engine is as wide as a base engine but exactly one row tall.
        /// </summary>
        private IGraphicsSlotParams GetRespinLineParams()
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = ReelCount,
                LineCount = 1,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineSlotParams()
        {
            // Two base engines come first, then six single-row respin engines, one for each row of
            // each base engine.
            Params.Add(GetBaseGameParams(ReelCount, LineCount));
            Params.Add(GetBaseGameParams(ReelCount, LineCount));
            Params.Add(GetRespinLineParams());
            Params.Add(GetRespinLineParams());
            Params.Add(GetRespinLineParams());
            Params.Add(GetRespinLineParams());
            Params.Add(GetRespinLineParams());
            Params.Add(GetRespinLineParams());
        }

        protected override void DefineMapReels()
        {
            // The grid is twice the regular size in both directions; 5x3 regular reels give a 10x6
            // grid. The rectangles below are written with fixed 5 reels and 3 rows and use only
            // the grid's top three rows.
            var gridSize = new Size(ReelCount * 2, LineCount * 2);

            var inactivityDetector = new ReSpinsInactivityEngineDetector();
            var activityDetector = new ReSpinsActivityEngineDetector();

            // The base engines cover the left and right 5x3 halves. Each has its own
            // WinLinesMapping, and both share the inactivity detector.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), gridSize, new WinLinesMapping(1, 50), inactivityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(5, 0, 5, 3), gridSize, new WinLinesMapping(51, 50), inactivityDetector));

            // Each respin engine covers one row of one base half: rows 0 to 2 on the left, then
            // rows 0 to 2 on the right. They have no win lines and share one activity detector.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(5, 0, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(5, 1, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(5, 2, 5, 1), gridSize, WinLinesMapping.Wrong, activityDetector));
        }
    }
}
