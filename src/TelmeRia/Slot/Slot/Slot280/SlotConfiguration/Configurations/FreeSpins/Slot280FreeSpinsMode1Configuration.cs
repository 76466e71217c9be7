/*
 * Describes Slot280's first free-spins mode as a single reel engine of 5 reels by 3 lines, with
 * win lines and scatter icons, supplied through overrides of Slot280AbstractSlotConfiguration.
 * Each iterator override yields one entry, except CreateReelCopiers. That method yields three
 * copiers: two lead to base-game modes and one to the first re-spins mode. The switcher setup
 * comes from the shared free-spins helper that the re-spins configurations also call.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.FreeSpins
{
    internal class Slot280FreeSpinsMode1Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot1IconsConfig _iconsConfig;
        public override Slot280GameMode Mode => Slot280GameMode.FreeSpinsMode1;

        protected override Size ViewReelsSize => new Size(5, 3);
        /// <summary>
        /// Each mode configuration shown has its own ModeString: mode_5 here, and mode_10 to
        /// mode_13 in the re-spins configurations.
        /// </summary>
        protected override string ModeString => "mode_5";

        public Slot280FreeSpinsMode1Configuration(ISlot280Slot1IconsConfig iconsConfig, IConditionProvider conditionProvider, 
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // The re-spins modes call GetGameParams(5, 1) with no scatter ids. Here the icon set's
            // scatter ids are passed in, and the one engine is 5 reels by 3 lines.
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // One rectangle at column 0, row 0, 5 wide and 3 high, covers the whole ViewReelsSize
            // grid. It is the only mapping shown that carries a real WinLinesMapping (201, 50)
            // instead of WinLinesMapping.Wrong.
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 5, 3), ViewReelsSize, new WinLinesMapping(201, 50), ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            yield return new Slot280IconsConfiguration(Slot280SlotType.FreeSpinsSlot1, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

        /// <summary>
        /// The iterator is lazy, so CreateReelCopier is called again each time a caller enumerates
        /// the sequence. Both base-game targets use the free-spins-to-base-game copier type, and
        /// ReSpinsMode1 uses the WHReSpins type.
        /// </summary>
        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280FreeSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMixedMode);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280FreeSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMode1);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280WHReSpinsReelCopier, Slot280GameMode.ReSpinsMode1);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
