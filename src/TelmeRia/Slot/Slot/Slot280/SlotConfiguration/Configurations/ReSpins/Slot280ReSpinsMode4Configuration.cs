/*
 * Describes Slot280's fourth re-spins mode, laid out like the third as three one-row, five-reel
 * engines over a 5 by 3 view. It differs in its icon models: each row's model sets the flag to
 * true and adds the fourth set's cash icons from their own file. The copiers link to the mixed and
 * fourth base-game modes and to FreeSpinsMode4.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.IconModel;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations.ReSpins
{
    internal class Slot280ReSpinsMode4Configuration : Slot280AbstractSlotConfiguration
    {
        private readonly ISlot280Slot4IconsConfig _iconsConfig;

        public override Slot280GameMode Mode => Slot280GameMode.ReSpinsMode4;

        protected override Size ViewReelsSize => new Size(5, 3);

        protected override string ModeString => "mode_12";

        public Slot280ReSpinsMode4Configuration(ISlot280Slot4IconsConfig iconsConfig, IConditionProvider conditionProvider, 
            Slot280ReelCopierFactory reelCopierFactory) : base(conditionProvider, reelCopierFactory)
        {
            _iconsConfig = iconsConfig;
        }

        protected override IEnumerable<IGraphicsSlotParams> CreateSlotParams()
        {
            // Three five-reel, single-line engines, one for each row mapped below.
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
            yield return GetGameParams(5, 1);
        }

        protected override IEnumerable<MultiEngineReelMapping> CreateReelMappings()
        {
            // Rows 0 to 2 of the view in turn, each 5 wide and 1 high, with WinLinesMapping.Wrong.
            yield return new MultiEngineReelMapping(new Rectangle(0, 0, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 1, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
            yield return new MultiEngineReelMapping(new Rectangle(0, 2, 5, 1), ViewReelsSize, WinLinesMapping.Wrong, ActivityEngineDetector);
        }

       protected override IEnumerable<Slot280IconModelConfiguration> CreateIconModelsConfigs()
       {
           // The list is built when enumeration of this iterator starts, so each new enumeration
           // makes a new list. Within one pass, the same list instance goes to all three rows. It
           // pairs the cash icon ids with the cash icon file in one Slot280AdditionalIcons, with
           // the flag false.
           var additionalIcons = new List<Slot280AdditionalIcons>
           {
               new Slot280AdditionalIcons(_iconsConfig.CashIconsIds, _iconsConfig.CashIconFileName, false)
           };
           // Unlike the other modes shown, the second argument is true and the cash icons are
           // passed as additional icons.
           yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
           yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
           yield return new Slot280IconModelConfiguration(_iconsConfig.IconsFileName, true, additionalIcons);
        }

       protected override IEnumerable<Slot280IconsConfiguration> CreateIconsConfigs()
        {
            // Each row uses the fourth set's regular and landed ids under ReSpinsSlot4. The cash
            // ids appear only in the icon models above, not in these icon configurations.
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot4,
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot4,
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
            yield return new Slot280IconsConfiguration(Slot280SlotType.ReSpinsSlot4,
                _iconsConfig.RegularIconsIds, _iconsConfig.LandedIconsIds);
        }

       protected override IEnumerable<ISlot280ReelCopier> CreateReelCopiers()
        {
            // Same pattern as the third re-spins mode: the re-spins-to-base-game copier for
            // BaseGameMixedMode and BaseGameMode4, then the re-spins-to-free-spins copier for
            // FreeSpinsMode4.
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier,
                Slot280GameMode.BaseGameMixedMode);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToBaseGameReelCopier, 
                Slot280GameMode.BaseGameMode4);
            yield return CreateReelCopier(Slot280ReelCopierType.Slot280ReSpinsToFreeSpinsReelCopier, 
                Slot280GameMode.FreeSpinsMode4);
        }

        protected override Slot280SwitcherConfiguration CreateSwitcherConfig()
        {
            return GetFreeSpinsSwitcherConfiguration();
        }
    }
}
