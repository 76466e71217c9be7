/*
 * Describes the giant-reel variant of the second re-spins mode as seven one-cell engines placed on
 * a 5 by 3 view. One engine sits at column 1 of the top row and is the only one typed
 * ReSpinsSlot2GiantReel. The other six cover the three cells of column 0 and the three of column
 * 4. Every iterator yields seven entries in that order, all with the empty icon and the landed
 * ids, and the one reel copier leads to FreeSpinsMode2.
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
    internal class Slot280ReSpinsMode2GiantReelConfiguration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot2IconsConfig _iconsConfig;
        public override Slot280GameMode Mode => Slot280GameMode.ReSpinsMode2GiantReel;

        protected override Size ViewReelsSize => new Size(5, 3);

        protected override string ModeString => "mode_13";

        public Slot280ReSpinsMode2GiantReelConfiguration(ISlot280Slot2IconsConfig iconsConfig, IConditionProvider conditionProvider, 
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // Seven engines of 1 by 1: one for the giant-reel cell, three for the left column and
            // three for the right. This matches the order of the mappings below.
            yield return GetGameParams(1, 1);
            yield return GetGameParams(1, 1);
            yield return GetGameParams(1, 1);

            yield return GetGameParams(1, 1);
            yield return GetGameParams(1, 1);
            yield return GetGameParams(1, 1);

            yield return GetGameParams(1, 1);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // Rectangle(1, 0, 1, 1) places the first engine at column 1, row 0. Columns 2 and 3,
            // and rows 1 and 2 of column 1, get no mapping here. This first entry lines up with
            // the first entry of CreateIconsConfigs, the only one typed ReSpinsSlot2GiantReel.
            yield return new MultiEngineReelMapping(new Rectangle(1, 0, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            // Column 0, rows 0 to 2 in turn, one cell each.
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 1, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 2, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);

            // Column 4, rows 0 to 2 in turn. For example, the last mapping, Rectangle(4, 2, 1, 1),
            // is the bottom-right cell of the 5 by 3 view.
            yield return new MultiEngineReelMapping(new Rectangle(4, 0, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(4, 1, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(4, 2, 1, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
        }

        protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
        {
            // One icon model entry per engine, seven in all, each loading the same icons file with
            // the flag false.
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);

            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);

            yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, false);
        }

        protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            // Only the first engine, the giant-reel cell, gets the ReSpinsSlot2GiantReel type. The
            // six side cells use ReSpinsSlot2, like the three row engines of
            // Slot280ReSpinsMode2Configuration.
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2GiantReel,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);

            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot2,
                _iconsConfig.EmptyIconId.GetArray(), _iconsConfig.LandedIconsIds);
        }

        protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // Unlike the plain second re-spins mode, no copier here leads back to a base-game
            // mode; the only copier targets FreeSpinsMode2.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280GiantReelReSpinsToGiantReelFreeSpinsReelCopier, Slot280GameMode.FreeSpinsMode2);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
