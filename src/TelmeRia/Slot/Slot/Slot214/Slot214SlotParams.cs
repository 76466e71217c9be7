/*
 * Describes the Slot214 reel layout for a multi-engine slot: the graphics parameters for each
 * engine, how engine reels map onto one shared view, and how icons are enumerated.
 * DefineSlotParams adds four identical parameter sets, and DefineMapReels adds four mappings, each
 * tied to an activity bridge from the supplied list. The first two mappings share bridge 0 and
 * place two five-reel blocks side by side. The other two reuse the left block under bridges 1 and
 * 2.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot214.Features;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot214
{
    internal class Slot214SlotParams : MultiEngineSlotParams
    {
        private readonly IInactiveIconsProvider _inactiveIconsProvider;
        private readonly IList<ActivityDetectorBridge> _bridges;

        /// <summary>
        /// Ten columns by three rows: wide enough for the two five-reel blocks that the first two
        /// mappings place at columns 0 and ReelCount.
        /// </summary>
        protected override Size ViewReelsSize => new Size(10, 3);

        public Slot214SlotParams(
            IInactiveIconsProvider inactiveIconsProvider,
            IList<ActivityDetectorBridge> bridges) : base(5, 3)
        {
            _bridges = bridges;
            _inactiveIconsProvider = inactiveIconsProvider;
            SceneVersion = SceneVersion.V3;
        }

        protected override void DefineSlotParams()
        {
            // Each set has three rows, five reels, scene version V3 and the wild icon list built
            // below.
            Params.Add(GetRegularReelSlotParams(3));
            Params.Add(GetRegularReelSlotParams(3));
            Params.Add(GetRegularReelSlotParams(3));
            Params.Add(GetRegularReelSlotParams(3));
            FooterType = FooterType.Persistent;
        }

        private IGraphicsSlotParams GetRegularReelSlotParams(int rowsCount)
        {
            var param = GetGraphicsSlotParam(rowsCount);
            // Each wild id from Slot214Constants becomes an IconDescr with a second argument of 1.
            param.WildIcons = Slot214Constants.WildIconIds.Select(x=> new IconDescr(x, 1)).ToList();
            return param;
        }

        private DefaultGraphicsSlotParams GetGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
            {
                LineCount = rowsCount,
                ReelCount = 5,
                SceneVersion = SceneVersion.V3,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            //Base game
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(1, 1 + 24),
                _bridges[0]));

            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(ReelCount, 0, ReelCount, LineCount), ViewReelsSize,
                new WinLinesMapping(26, 25),
                _bridges[0]));

            // Bridges 1 and 2 each get a single block over the left columns, with the same win
            // line mapping as the first block.
            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(1, 1 + 24),
                _bridges[1]));

            ReelMappings.Add(new MultiEngineReelMapping(
                new Rectangle(0, 0, ReelCount, LineCount),
                ViewReelsSize,
                new WinLinesMapping(1, 1 + 24),
                _bridges[2]));
        }

        /// <summary>
        /// The same enumerator type is built for every engine index, from the slot's column and row
        /// counts and the inactive icon provider.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            return new Slot214IconEnumerator(slotColumns, slotRows, _inactiveIconsProvider);
        }
    }
}
