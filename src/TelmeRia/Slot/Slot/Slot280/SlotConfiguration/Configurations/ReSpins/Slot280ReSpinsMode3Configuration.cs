/*
 * Describes Slot280's third re-spins mode as three stacked engines, each one row of five reels,
 * filling a 5 by 3 view. Unlike the second re-spins mode, the icons come from the third icon set
 * and use its regular ids instead of an empty icon. Each iterator override yields three entries in
 * row order. The copiers link to two base-game modes and to the third free-spins mode.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.ReSpins
{
    internal class Slot280ReSpinsMode3Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot3IconsConfig _iconsConfig;

        public override Slot280GameMode Mode => Slot280GameMode.ReSpinsMode3;

        protected override Size ViewReelsSize => new Size(5, 3);

        protected override string ModeString => "mode_11";

        public Slot280ReSpinsMode3Configuration(ISlot280Slot3IconsConfig iconsConfig, IConditionProvider conditionProvider, 
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // One five-reel, single-line engine per row of the view; the count of three matches
            // the three mappings below.
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
        }

       protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // Rows 0, 1 and 2 of the 5 by 3 ViewReelsSize, each 5 wide and 1 high, none of them
            // with win lines.
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            // All three rows use the same icons file with the flag false.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            // Each row gets the third set's regular and landed ids under the ReSpinsSlot3 type.
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot3, 
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot3,
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot3,
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // The copiers to BaseGameMixedMode and BaseGameMode3 share the re-spins-to-base-game
            // type. FreeSpinsMode3 is reached with the re-spins-to-free-spins type, not the
            // giant-reel type that the second mode uses.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMixedMode);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMode3);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode3);
        }

        /// <summary>
        /// Every configuration shown, the free-spins mode included, uses
        /// GetFreeSpinsSwitcherConfiguration.
        /// </summary>
        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
