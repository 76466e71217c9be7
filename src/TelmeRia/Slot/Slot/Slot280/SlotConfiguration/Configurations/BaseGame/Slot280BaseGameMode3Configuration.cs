/*
 * Configures base-game mode 3 with the same 10 by 6 view of four 5 by 3 engines and 50-line
 * blocks, but hands both slot-parameter creation and icon-enumerator creation to an injected
 * Slot280Slot3Helper. Each per-engine Create method yields four entries in quadrant order, and the
 * icon-model flag is false only for the first. Its reel copiers lead to FreeSpinsMode3 and
 * ReSpinsMode3, and the switcher config comes from the base class.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.IconModel;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.Helpers;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;

// ReSharper disable CheckNamespace
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.BaseGame
// ReSharper restore CheckNamespace
{
    class Slot280BaseGameMode3Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot3IconsConfig _iconsConfig;
        private readonly Slot280Slot3Helper _helper;

        public override Slot280GameMode Mode => Slot280GameMode.BaseGameMode3;
        protected override Size ViewReelsSize => new Size(10, 6);
        protected override string ModeString => "mode_3";

        public Slot280BaseGameMode3Configuration(
            ISlot280Slot3IconsConfig iconsConfig,
            Slot280Slot3Helper helper,
            IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory) 
            : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
            _helper = helper;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // Each engine gets its params from the helper instead of the base GetGameParams, with
            // 5 reels and 3 lines, the same as the 5 by 3 rectangles below.
            yield return GetSymbolGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetSymbolGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetSymbolGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetSymbolGameParams(5, 3, _iconsConfig.ScatterIconsIds);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(1, 50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(5, 0, 5, 3), ViewReelsSize, new WinLinesMapping(51, 50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 3, 5, 3), ViewReelsSize, new WinLinesMapping(101, 50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(5, 3, 5, 3), ViewReelsSize, new WinLinesMapping(151, 50), ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            // The false flag sits on the first entry only, in the same position as the top-left
            // mapping.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot3, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot3, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot3, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot3, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // Free spins use the base-to-free-spins copier and re-spins use
            // Slot280AMReSpinsReelCopier, each targeting the mode-3 variant.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280BaseGameToFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode3);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280AMReSpinsReelCopier, Slot280GameMode.ReSpinsMode3);
        }

        /// <summary>
        /// Overrides the base behaviour for every engine's slot params, so this mode's icon
        /// enumerator is whatever the helper returns.
        /// </summary>
        protected override IIconEnumerator CreateIconEnumerator(IGraphicsSlotParams slotParams)
        {
            return _helper.CreateIconEnumerator(slotParams);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetBaseGameSwitcherConfiguration();
        }

        /// <summary>
        /// Pass-through to the helper; no checks or defaults for the counts or the scatter list are
        /// applied here.
        /// </summary>
        private DefaultGraphicsSlotParams GetSymbolGameParams(
            int reelsCount,
            int linesCount,
            IList<int> scatterIcons)
        {
            return _helper.GetSymbolGameParams(reelsCount, linesCount, scatterIcons);
        }
    }
}
