/*
 * Builds the parameters for a single-engine slot whose sizes all come from the config's
 * Slot.ReelCount and Slot.LineCount. It creates one graphics parameter set, one reel mapping over
 * the whole view and the slot's own icon enumerator. Every chest wild id and every chest
 * substitute id is registered as a wild icon. No line model is created.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Lines;
using TelmeRia.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot237;
using ContentSystem;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot237
{
    internal class Slot237SlotParams : MultiEngineSlotParams
    {
        private readonly Slot237Config _config;

        public Slot237SlotParams(Slot237Config config)
            : base (-1, -1)
        {
            _config = config;
            // Uses the V3 scene format and the complex footer. Redrawing when lines change is
            // suppressed, which fits the null line model returned below.
            SceneVersion = SceneVersion.V3;
            FooterType = TelmeRia.Slot.SlotCommon.FooterType.Complex;
            SuppressLinesChangedReDraw = true;
        }

        protected override void DefineSlotParams()
        {
            // The config's line count is used as the row count here and in every size below.
            Params.Add(GetSlotParams(_config.Slot.LineCount, _config.Slot.ReelCount));
        }

        private DefaultGraphicsSlotParams GetSlotParams(int lineCount, int reelCount)
        {
            var wildIcons = new List<IconDescr>();

            if (_config != null)
            {
                // Each id becomes an IconDescr with a second argument of 1. Chest wild ids come
                // first, followed by their substitutes.
                wildIcons = _config.Chest.ChestWildIds.Select(x => new IconDescr(x, 1))
                    .Concat(_config.Chest.ChestWildSubstituteIds.Select(x => new IconDescr(x, 1)))
                    .ToList();
            }

            return new DefaultGraphicsSlotParams
            {
                LineCount = lineCount,
                ReelCount = reelCount,
                WildIcons = wildIcons,
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override void DefineMapReels()
        {
            var viewRect = new Rectangle(0, 0, _config.Slot.ReelCount, _config.Slot.LineCount);
            // Every row combination across the reels counts as a line; for example, 3 rows on 5
            // reels gives 3^5 = 243.
            var linesCount = TelmeRia.Shared.Utils.Pow(_config.Slot.LineCount, _config.Slot.ReelCount);
            var lineMix = new WinLinesMapping(1, linesCount);
            // The mapping covers the whole view from origin 0,0 with the same size as
            // ViewReelsSize.
            ReelMappings.Add(new MultiEngineReelMapping(viewRect, ViewReelsSize, lineMix, new AlwaysActiveEngineDetector()));
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // The engine index and sizes passed in are ignored; the enumerator takes its sizes
            // from the config.
            return new Slot237IconEnumerator(_config);
        }

        protected override Size ViewReelsSize
        {
            get { return new Size(_config.Slot.ReelCount, _config.Slot.LineCount); }
        }

        public override ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            // Returns no line model, so callers of CreateLineModel get null for this slot.
            return null;
        }
    }
}
