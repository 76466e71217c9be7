/*
 * Describes Slot280's second re-spins mode as three separate engines, each one row of five reels,
 * stacked to fill a 5 by 3 view. Every iterator override yields three entries in the same row
 * order. The icon sets hold only the empty icon plus the landed icons. The reel copiers link this
 * mode to two base-game modes and to the second free-spins mode.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.ReSpins
{
    internal class Slot280ReSpinsMode2Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot2IconsConfig _iconsConfig;
        public override Slot280GameMode Mode => Slot280GameMode.ReSpinsMode2;

        protected override Size ViewReelsSize => new Size(5, 3);

        protected override string ModeString => "mode_10";

        public Slot280ReSpinsMode2Configuration(ISlot280Slot2IconsConfig iconsConfig, IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // Three single-line, five-reel engines, one for each of the three rows mapped below;
            // none of them gets scatter ids.
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
        }
        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // The rectangles step y from 0 to 2 with height 1, so together they tile the 5 by 3
            // ViewReelsSize exactly once. No row carries win lines: each one passes
            // WinLinesMapping.Wrong.
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            // All three engines load the same icons file with the flag false, one entry per row.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            // Where the other modes pass regular icon ids, this slot receives
            // EmptyIconId.GetArray(), paired with the landed ids. The same values repeat for each
            // of the three rows.
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // The first two copiers lead back to the mixed and second base-game modes. The third
            // uses the giant-reel copier type to reach FreeSpinsMode2, the same single copier the
            // giant-reel re-spins configuration has.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMixedMode);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier, Slot280GameMode.BaseGameMode2);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280GiantReelReSpinsToGiantReelFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode2);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
