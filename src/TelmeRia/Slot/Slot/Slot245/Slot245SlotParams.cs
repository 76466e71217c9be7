/*
 * Configures the reel layout for a slot with one regular engine and three single-row respin
 * engines. The regular mapping covers the full ReelCount by LineCount field and has win lines.
 * Each respin mapping covers one row (Y 0, 1 and 2), has no win lines and shares one respin
 * detector. DefineSlotParams adds one full-field symbol param set followed by three one-row sets,
 * the same shape as the four mappings. The tall super symbols built from config, and the custom
 * icon enumerator, go only to the engine at the regular engine index.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.SlotCommon;

using ContentSystem.Scenes;
using Monosyne;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot245
{
    internal class Slot245SlotParams : MultiEngineWithAnimEngineSlotParams
    {
        /// <summary>
        /// Height and width shared by both super symbols, so the nudging wild and the tall wild
        /// always have the same size.
        /// </summary>
        private readonly int _tallIconHeight;
        private readonly int _tallIconWidth;

        private readonly int _nudgingWildId;
        private readonly int _tallWildId;
        /// <summary>
        /// Selects the engine that gets the super symbols and the custom enumerator; every other
        /// index falls back to the base behavior.
        /// </summary>
        private readonly int _regularEngineIndex;

        protected override float DistanceBetweenIcons => 0;
        /// <summary>
        /// The visible field equals the engine grid, ReelCount columns by LineCount rows.
        /// </summary>
        protected override Size ViewReelsSize => new Size(ReelCount, LineCount);

        /// <summary>
        /// CreateSuperSymbols reads the wild IDs and icon sizes, so it must run after they are
        /// assigned; called earlier, it would build symbols from the default zero values.
        /// </summary>
        public Slot245SlotParams(Slot245Config config) : base(-1, config.ReelCount, config.LineCount)
        {
            _regularEngineIndex = config.RegularEngineIndex;
            _nudgingWildId = config.NudgingWildId;
            _tallWildId = config.TallWildId;
            _tallIconHeight = config.TallIconHeight;
            _tallIconWidth = config.TallIconWidth;
            SceneVersion = SceneVersion.V2;
            SuperSymbols = CreateSuperSymbols();
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            Params.Add(GetSymbolGraphicsSlotParam());
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
            Params.Add(GetDefaultGraphicsSlotParam(1));
        }

        protected override void DefineMapReels()
        {
            // One detector instance is shared by all three row engines, while the full-field
            // engine gets its own ReSpinsInactivityEngineDetector.
            ReSpinsActivityEngineDetector respindDetector = new ReSpinsActivityEngineDetector();
            ReelMappings.Add(
                new MultiEngineReelMapping(
                    engineBounds: new Rectangle(0, 0, ReelCount, LineCount),
                    fieldSize: ViewReelsSize,
                    winLinesMapping: new WinLinesMapping(1, 0x28),
                    activityEngineDetector: new ReSpinsInactivityEngineDetector()
                ));

            // Each row engine is ReelCount wide and one row tall; the three rectangles below
            // differ only in their starting row.
            Size size = new Size(ReelCount, 1);

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    engineBounds: new Rectangle(0, 0, ReelCount, 1),
                    fieldSize: size,
                    winLinesMapping: WinLinesMapping.Wrong,
                    activityEngineDetector: respindDetector
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    engineBounds: new Rectangle(0, 1, ReelCount, 1),
                    fieldSize: size,
                    winLinesMapping: WinLinesMapping.Wrong,
                    activityEngineDetector: respindDetector
                ));

            ReelMappings.Add(
                new MultiEngineReelMapping(
                    engineBounds: new Rectangle(0, 2, ReelCount, 1),
                    fieldSize: size,
                    winLinesMapping: WinLinesMapping.Wrong,
                    activityEngineDetector: respindDetector
                ));
        }

        protected override IList<Symbol> GetSuperSymbols(int index, IGraphicsSlotParams currentParams)
        {
            // The regular engine gets the list built in the constructor; any other engine keeps
            // the list from its own graphics params.
            if (index == _regularEngineIndex)
            {
                return SuperSymbols;
            }

            return currentParams.SuperSymbols;
        }

        private DefaultGraphicsSlotParams GetSymbolGraphicsSlotParam()
        {
            return new SymbolIconsSlotParams
            {
                ReelCount = ReelCount,
                LineCount = LineCount,
                BonusIcons = new List<IconDescr>(),
                LowIcons = Slot218Constants.LowIconIds.ToList(),
                ResourceConvention = new MultiEngineResourceNameConvention(),
                ScatterIcons = new List<IconDescr> { new IconDescr(1, 1) },
                SuperSymbols = CreateSuperSymbols()
            };
        }

        /// <summary>
        /// Returns a new list on each call, so SuperSymbols and the symbol param set hold separate
        /// lists with equal content.
        /// </summary>
        private List<Symbol> CreateSuperSymbols()
        {
            return new List<Symbol>
            {
                new Symbol(_nudgingWildId, _tallIconHeight, _tallIconWidth),
                new Symbol(_tallWildId, _tallIconHeight, _tallIconWidth),
            };
        }

        private DefaultGraphicsSlotParams GetDefaultGraphicsSlotParam(int rowsCount)
        {
            return new DefaultGraphicsSlotParams
            {
                ReelCount = ReelCount,
                LineCount = rowsCount,
                BonusIcons = new List<IconDescr>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            if (engineIndex != _regularEngineIndex)
            {
                return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
            }

            // Only the regular engine gets this enumerator, which is given the super symbol list
            // and an identity mapping (i => i).
            return new Slot155SymbolEnumerator(ReelCount, LineCount, SuperSymbols, i => i);
        }
    }
}
