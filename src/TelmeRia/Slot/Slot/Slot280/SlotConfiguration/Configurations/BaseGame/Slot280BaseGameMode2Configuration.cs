/*
 * Configures base-game mode 2 as a 10 by 6 view split into four 5 by 3 reel engines, one per
 * quadrant, each with its own block of 50 win lines. Every Create method that yields per-engine
 * entries yields four of them in the same top-left, top-right, bottom-left, bottom-right order.
 * They share the scatter, icon and slot-type data and differ only in the reel mapping and, for
 * icon models, a flag that is false for the first entry alone. Two reel copiers target
 * FreeSpinsMode2 and ReSpinsMode2, and the switcher uses the base class's base-game setup.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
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
    class Slot280BaseGameMode2Configuration : Slot280AbstractSlotConfiguration
    {
        public override Slot280GameMode Mode => Slot280GameMode.BaseGameMode2;
        protected override Size ViewReelsSize => new Size(10, 6);
        protected override string ModeString => "mode_2";

        private readonly ISlot280Slot2IconsConfig _iconsConfig;

        public Slot280BaseGameMode2Configuration(ISlot280Slot2IconsConfig iconsConfig,
            IConditionProvider conditionProvider,
            Slot280ReelCopierFactory reelCopierFactory) 
            : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // The 5 and 3 match the width and height of each mapped rectangle. These are iterator
            // methods, so new objects are built on each enumeration.
            yield return GetGameParams(5,3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
            yield return GetGameParams(5, 3, _iconsConfig.ScatterIconsIds);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            yield return new MultiEngineReelMapping(new Rectangle(0,0,5,3), ViewReelsSize, new WinLinesMapping(1,50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(5, 0, 5, 3), ViewReelsSize, new WinLinesMapping(51, 50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 3, 5, 3), ViewReelsSize, new WinLinesMapping(101, 50), ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(5, 3, 5, 3), ViewReelsSize, new WinLinesMapping(151, 50), ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            // Only the first entry passes false for the flag; the other three pass true.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot2, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot2, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot2, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.BaseGameSlot2, _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // Two copiers rather than four: one feeds mode 2's free-spins mode and one its
            // re-spins mode.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280BaseGameToGiantReelFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode2);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280PFTDReSpinsReelCopier, Slot280GameMode.ReSpinsMode2);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetBaseGameSwitcherConfiguration();
        }
    }
}
