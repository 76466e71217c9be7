/*
 * Configures base-game mode 4 with the shared 10 by 6, four-engine layout and 50-line quadrant
 * blocks, and adds an extra cash-icon set to every engine's icon model. Each per-engine Create
 * method yields four entries in quadrant order and uses the mode-4 icon config for scatter,
 * regular and landed icons. Reel copiers lead to FreeSpinsMode4 and ReSpinsMode4, and the switcher
 * setup comes from the base class.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.IconModel;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;

// ReSharper disable CheckNamespace
namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.BaseGame
// ReSharper restore CheckNamespace
{
    class Slot280BaseGameMode4Configuration : Slot280AbstractSlotConfiguration
    {
        public override Slot280GameMode Mode => Slot280GameMode.BaseGameMode4;
        protected override Size ViewReelsSize => new Size(10, 6);
        protected override string ModeString => "mode_4";

        private readonly ISlot280Slot4IconsConfig _iconsConfig;

        public Slot280BaseGameMode4Configuration(
            ISlot280Slot4IconsConfig iconsConfig,
            IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory)
            : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // The arguments 5 and 3 equal the width and height of each reel rectangle below.
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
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
            // Built when the iterator first advances, so each enumeration of this method makes a
            // new list. Within one enumeration, though, the same list instance goes to all four
            // entries, so a change to it would be seen by each.
            var additionalIcons = new List<Slot280AdditionalIcons>
            {
                new Slot280AdditionalIcons(_iconsConfig.CashIconsIds, _iconsConfig.CashIconFileName, false)
            };
            // As in the other base-game modes, only the first entry passes false for the model
            // flag.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false, additionalIcons);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot4, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot4, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot4, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot4, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280BaseGameToFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode4);
            // Re-spins here use Slot280VFReSpinsReelCopier, while free spins reuse the same
            // base-to-free-spins copier type as mode 3.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280VFReSpinsReelCopier, Slot280GameMode.ReSpinsMode4);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetBaseGameSwitcherConfiguration();
        }
    }
}
