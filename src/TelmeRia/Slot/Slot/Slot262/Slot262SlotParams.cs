/*
 * Sets up a multi-engine slot with one full-grid game and three single-row re-spin games, all as
 * wide as the configured reel count. The base constructor takes the grid size from the regular
 * config, and the stored configs and bet manager are passed to every icon enumerator.
 * DefineSlotParams and DefineMapReels each add four entries, and their order has to match position
 * by position. Re-spin detectors decide which engines run at any moment.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot262.IconEnumerator;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot262
{
    internal class Slot262SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// These four fields are only read in CreateIconEnumerator, where every engine gets them
        /// unchanged.
        /// </summary>
        private readonly ISlot262RegularConfig _regularConfig;
        private readonly ISlot262MultipliersConfig _multipliersConfig;
        private readonly ISlot262SmartFakeReelsConfig _smartFakeReelsConfig;
        private readonly FeatureBetFeatureManager _betManager;
        
        /// <summary>
        /// ReelCount and LineCount come from the regular config through the base constructor, so
        /// every mapping below places its rectangle inside this one full-grid view.
        /// </summary>
        protected override Size ViewReelsSize => new Size(ReelCount, LineCount);

        public Slot262SlotParams(
            ISlot262RegularConfig regularConfig,
            ISlot262MultipliersConfig multipliersConfig,
            ISlot262SmartFakeReelsConfig smartFakeReelsConfig,
            FeatureBetFeatureManager betManager)
            : base(regularConfig.ReelCount, regularConfig.LineCount)
        {
            _regularConfig = regularConfig;
            _multipliersConfig = multipliersConfig;
            _smartFakeReelsConfig = smartFakeReelsConfig;
            _betManager = betManager;
            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.TotalWin;

            // Takes the provider factory from the global source rather than building one per slot.
            UseGlobalProviderFactory = true;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        /// <summary>
        /// Order matters: index 0 is the full 5x3 game and indices 1 to 3 are single-row re-spin
        /// engines, matching the mappings below.
        /// </summary>
        protected override void DefineSlotParams()
        {
            Params.Add(GetGameParams(ReelCount, LineCount));
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
            Params.Add(GetRespinLineGameParams());
        }

        private IGraphicsSlotParams GetGameParams(int reelsCount, int linesCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = reelsCount,
                LineCount = linesCount,
                ResourceConvention = new MultiEngineResourceNameConvention(),
            };
        }

        private IGraphicsSlotParams GetRespinLineGameParams()
        {
            // A line count of 1 with the full reel count gives a grid one row high across all
            // reels, matching the 5x1 rectangles in the re-spin mappings.
            return GetGameParams(ReelCount, 1);
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // The engine index and grid size are ignored, so all four engines get enumerators
            // built from the same configs and bet manager.
            return new Slot262IconEnumerator(_regularConfig, _multipliersConfig, _smartFakeReelsConfig, _betManager);
        }

        protected override void DefineMapReels()
        {
            var respinInactivity = new ReSpinsInactivityEngineDetector();
            // One activity detector is shared by all three re-spin mappings, so those engines
            // switch on and off together.
            var respinActivity = new ReSpinsActivityEngineDetector();
            
            // The base engine maps the whole 5x3 grid with 50 win lines and is active while no
            // re-spin is running.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), respinInactivity));
            // Each re-spin engine maps one row (rows 0, 1 and 2), has no win lines, and is active
            // only during re-spins.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinActivity));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinActivity));
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, respinActivity));
        }
    }
}
