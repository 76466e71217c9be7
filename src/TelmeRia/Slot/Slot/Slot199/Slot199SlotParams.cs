/*
 * Configures a multi-engine slot made of one regular engine and six single-row respin engines.
 * Each engine gets a graphics params entry from DefineSlotParams and a reel mapping from
 * DefineMapReels. Entry i of each list describes the same engine, so the two lists must be built
 * in the same order and with the same count. CreateIconEnumerator uses the injected config's
 * engine indexes to give the regular engine and the listed respin engines their own enumerators.
 * The injected respin activity detector is shared by the four zone-0 respin rows.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot189.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Core;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot199
{
    /// <summary>
    /// Defines one regular 5x4 engine followed by six single-line respin engines. The order here
    /// must match DefineMapReels.
    /// </summary>
    internal class Slot199SlotParams : MultiEngineSlotParams
    {
        /// <summary>
        /// Supplies the scatter id, the regular and respin engine indexes, and the icon settings
        /// read by CreateIconEnumerator.
        /// </summary>
        private readonly Slot199Config _slotConfig;
        /// <summary>
        /// One instance serves all four zone-0 respin mappings, so they report activity through the
        /// same detector.
        /// </summary>
        private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;

        /// <summary>
        /// The regular mapping uses this full 5x4 size, while each respin mapping uses a 5x1 size.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 4);

        public Slot199SlotParams(Slot199Config slotConfig, ReSpinsActivityEngineDetector reSpinsActivityEngineDetector)
            : base(5, 4)
        {
            _slotConfig = slotConfig;
            _reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
            FooterType = FooterType.Slot199;
            SceneVersion = SceneVersion.V3;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }

        protected override void DefineSlotParams()
        {
            // Index 0 is the regular game, and indices 1 to 6 are the respin lines.
            Params.Add(GetRegularGameParams(4));
            // Every respin engine has five reels and a single line, so each one stands for one row
            // of the regular grid.
            Params.Add(GetReSpinGameParams(1));
            Params.Add(GetReSpinGameParams(1));
            Params.Add(GetReSpinGameParams(1));
            Params.Add(GetReSpinGameParams(1));
            Params.Add(GetReSpinGameParams(1));
            Params.Add(GetReSpinGameParams(1));
        }
        
        private IGraphicsSlotParams GetRegularGameParams(int linesCount)
        {
            // The scatter id falls back to 0 when the config or its Regular section is missing.
            var scatterIconId = _slotConfig?.Regular?.ScatterIconId ?? 0;
            // Only the regular game declares a scatter icon, and all other icon lists start empty.
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = linesCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>
                {
                    new IconDescr(scatterIconId, 1)
                },
                SuperSymbols = new List<Symbol>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        private IGraphicsSlotParams GetReSpinGameParams(int linesCount)
        {
            // The same as the regular params but with no scatter icon, so respin rows never
            // trigger scatters.
            return new SymbolIconsSlotParams
            {
                ReelCount = 5,
                LineCount = linesCount,
                BonusIcons = new List<IconDescr>(),
                WildIcons = new List<IconDescr>(),
                ScatterIcons = new List<IconDescr>(),
                SuperSymbols = new List<Symbol>(),
                ResourceConvention = new MultiEngineResourceNameConvention()
            };
        }

        /// <summary>
        /// The regular engine and the respin engines get their own enumerators; any other index
        /// uses the base one.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(int engineIndex, int slotColumns, int slotRows)
        {
            // Unlike GetRegularGameParams, this method reads the config and its Regular and
            // ReSpins sections without null checks, so all of them must be set.
            var slotConfigReSpins = _slotConfig.ReSpins;

            // The regular index is checked first, so it gets the regular enumerator even if it is
            // also listed among the respin indexes.
            if (engineIndex == _slotConfig.RegularEngineIndex)
            {
                var slot199RegularIconEnumerator =
                    new Slot199RegularIconEnumerator(slotColumns, slotRows, 0, _slotConfig.Regular.LowIcons);
                return slot199RegularIconEnumerator;
            }

            // Any engine that is neither the regular engine nor a listed respin engine keeps the
            // base enumerator.
            if (!slotConfigReSpins.ReSpinsEngineIndexes.Contains(engineIndex))
            {
                return base.CreateIconEnumerator(engineIndex, slotColumns, slotRows);
            }

            var slot199ReSpinIconEnumerator =
                new Slot199ReSpinIconEnumerator(slotColumns, slotRows, slotConfigReSpins);
            return slot199ReSpinIconEnumerator;
        }

        /// <summary>
        /// The first four respin rows belong to zone 0. Rows 4 and 5 belong to zones 1 and 2 and
        /// are shown only once those extra lines are unlocked.
        /// </summary>
        protected override void DefineMapReels()
        {
            // Only the regular mapping carries real win lines. It uses an inactivity detector and
            // covers the whole 5x4 view.
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 0, 5, 4), ViewReelsSize,
                new WinLinesMapping(1, 50), new ReSpinsInactivityEngineDetector(), 0));

            // Each respin mapping takes one 5-wide row at y = 0..3 and has no win lines.
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 0, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, _reSpinsActivityEngineDetector, 0));
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 1, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, _reSpinsActivityEngineDetector, 0));
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 2, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, _reSpinsActivityEngineDetector, 0));
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 3, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, _reSpinsActivityEngineDetector, 0));
            // Rows 4 and 5 each get their own detector, built with the same zone number that is
            // passed as the last argument.
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 4, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, new Slot189ReSpinsActivityEngineDetector(1), 1));
            ReelMappings.Add(new Slot199ReelMapping(new Rectangle(0, 5, 5, 1), new Size(5, 1),
                WinLinesMapping.Wrong, new Slot189ReSpinsActivityEngineDetector(2), 2));
        }
    }
}
