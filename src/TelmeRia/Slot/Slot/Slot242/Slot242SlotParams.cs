/*
 * Describes the slot-242 reel layout for the multi-engine framework. The constructor copies reel
 * and line counts from the regular config and sets scene, footer and redraw options.
 * DefineSlotParams adds four graphics parameter sets and DefineMapReels adds four reel mappings in
 * the same order. The first entry of each is a full three-row regular game, and the next three are
 * one-row engines covering rows 0, 1 and 2 of that area. Icon enumeration comes from
 * Slot242IconEnumerator.
 */
using System.Linq;
using TelmeRia.Core.Lines;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot242;
using TelmeRia.Slot.Slot.Slot242.IconEnumerator;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot242
{
    internal class Slot242SlotParams : MultiEngineSlotParams
    {
        private readonly Slot242Config _slotConfig;

        /// <summary>
        /// Cached from the regular config so DefineSlotParams, GetGameParams and DefineMapReels can
        /// use them after construction.
        /// </summary>
        private readonly int ReelCount;
        private readonly int LineCount;

        protected override Size ViewReelsSize => new Size(0, 0);

        public Slot242SlotParams(Slot242Config slotConfig) : base(slotConfig.Regular.ReelCount, slotConfig.Regular.LineCount)
        {
            _slotConfig = slotConfig;
            ReelCount = slotConfig.Regular.ReelCount;
            LineCount = slotConfig.Regular.LineCount;

            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.Fixed;
            SuppressLinesChangedReDraw = true;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // Only the first, regular set gets the full line count; each of the three single-row
            // sets is given one line.
            Params.Add(GetGameParams(LineCount));
            Params.Add(GetGameParams(1));
            Params.Add(GetGameParams(1));
            Params.Add(GetGameParams(1));
        }

        private IGraphicsSlotParams GetGameParams(int linesCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = ReelCount,
                LineCount = linesCount,
                WildIcons = _slotConfig.Chest.ChestWildIds.Select(x => new IconDescr(x, 1)).Concat(_slotConfig.Chest.ChestWildSubstituteIds.Select(x => new IconDescr(x, 1))).ToList(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            var regularActivityDetector = new ReSpinsInactivityEngineDetector();
            var copperPigPlusSpinActivityDetector = new ReSpinsActivityEngineDetector();

            // The regular count raised to the reel count, for example 3 lines on 5 reels gives 3^5
            // = 243, passed as the second WinLinesMapping argument for the regular engine.
            var t = Utils.Pow(LineCount, ReelCount);

            //Регулар
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), new Size(ReelCount, 3),
                new WinLinesMapping(1, t), regularActivityDetector));

            //Копер пиг (видна только иконка +спины)
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), new Size(ReelCount, 1),
                WinLinesMapping.Wrong, copperPigPlusSpinActivityDetector));

            //Везде везде плюс спин
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), new Size(ReelCount, 1),
                WinLinesMapping.Wrong, copperPigPlusSpinActivityDetector));

            // Third row (y = 2) of the same area, completing one engine per row.
            ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), new Size(ReelCount, 1),
                WinLinesMapping.Wrong, copperPigPlusSpinActivityDetector));
        }

        protected override ReelsEngine.IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot242IconEnumerator(_slotConfig);
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // Returns no line model at all, so code using it must accept null.
            return null;
        }
    }
}
