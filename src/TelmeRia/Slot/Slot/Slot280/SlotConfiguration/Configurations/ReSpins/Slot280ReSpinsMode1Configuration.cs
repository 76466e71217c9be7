/*
 * Describes re-spins mode 1 as three engines, each one row of five reels with one line, stacked as
 * rows 0, 1 and 2 of a 5 by 3 view. Every Create method yields exactly three items in the same
 * engine order, and the configurator pairs them by position, so the i-th params, mapping, icon
 * model and icons entry all belong to the same engine. On leaving this mode, reels are copied to
 * two base game modes and one free spins mode. The free spins switcher states are used under the
 * holder name "mode_9".
 */
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.ReSpins
{
    using System.Collections.Generic;
    using TelmeRia.Core.Conditions;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
    using TelmeRia.Slot.Slot.Slot280.ReelCopier;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
    using TelmeRia.Slot.SlotCommon;
    using JetBrains.Annotations;
    using Monosyne;
    using global::Slots.Common.Utils;

    [UsedImplicitly]
    internal class Slot280ReSpinsMode1Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot1IconsConfig _iconsConfig;

        public override Slot280GameMode Mode => Slot280GameMode.ReSpinsMode1;

        /// <summary>
        /// This is the whole visible grid that each one-row mapping below is placed in, and every
        /// mapping passes the same 5 by 3 size.
        /// </summary>
        protected override Size ViewReelsSize => new Size(5, 3);

        protected override string ModeString => "mode_9";

        public Slot280ReSpinsMode1Configuration(ISlot280Slot1IconsConfig iconsConfig,
            IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // Each engine has five reels and one line, matching the one-row rectangles in
            // CreateReelMappings. Adding or removing an entry here changes how many engine indexes
            // the configurator gives this mode.
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // Rectangle(x, y, width, height) puts this engine at column 0, row 0 of the view, five
            // columns wide and one row tall. The next two mappings move it down to rows 1 and 2.
            yield return new MultiEngineReelMapping(
                new Rectangle(0, 0, 5, 1),
                    ViewReelsSize,
                    WinLinesMapping.Wrong,
                    ActivityEngineDetector);
            yield return new MultiEngineReelMapping(
                new Rectangle(0, 1, 5, 1),
                ViewReelsSize,
                WinLinesMapping.Wrong,
                ActivityEngineDetector);
            yield return new MultiEngineReelMapping(
                new Rectangle(0, 2, 5, 1),
                ViewReelsSize,
                WinLinesMapping.Wrong,
                ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            // The fake initial icons are only the empty icon, so each row starts blank. All three
            // engines carry ReSpinsSlot1, which is the value GetEngineIndexesByType matches on.
            yield return new Slot280IconsConfiguration(
                Slot280SlotType.ReSpinsSlot1,
                _iconsConfig.EmptyIconId.GetArray(),
                _iconsConfig.LandedIconsIds);

            yield return new Slot280IconsConfiguration(
                Slot280SlotType.ReSpinsSlot1,
                _iconsConfig.EmptyIconId.GetArray(),
                _iconsConfig.LandedIconsIds);

            yield return new Slot280IconsConfiguration(
                Slot280SlotType.ReSpinsSlot1,
                _iconsConfig.EmptyIconId.GetArray(),
                _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // Each copier goes from this mode (ReSpinsMode1) to the target mode given here.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier,
                Slot280GameMode.BaseGameMixedMode);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier,
                Slot280GameMode.BaseGameMode1);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToFreeSpinsReelCopier,
                Slot280GameMode.FreeSpinsMode1);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
