/*
 * Configures the TexasOil slot. It sets one wild super symbol, the wild icons including the
 * indices above the original range, the low icons, a wild enumerator, the footer type and the old
 * scene version. It creates the TexasOil icon enumerator from these settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilSlotParams : SymbolIconsSlotParams
    {
        public TexasOilSlotParams()
            : base()
        {
            SuperSymbols = new List<Symbol>
            {
                new Symbol(TexasOilConstants.WILD_ICON_INDEX, TexasOilConstants.WILD_ICON_INDEX, 1)
            };
            WildIcons = new List<IconDescr>
            {
                new IconDescr(TexasOilConstants.WILD_ICON_INDEX, TexasOilConstants.WILD_ICON_INDEX)
            };
            // Range(11, 9) adds indices 11 through 19, each as an IconDescr with 1 as its second
            // argument.
            WildIcons.AddRange(Enumerable.Range(TexasOilConstants.MAX_ORIGINAL_ICON_INDEX + 1, 
                TexasOilConstants.FEATURED_WILD_ICON_INDEX - TexasOilConstants.MAX_ORIGINAL_ICON_INDEX).Select(i => new IconDescr(i, 1)));
            // Low icons are indices 3 through 9.
            LowIcons = Enumerable.Range(3,7).ToList();

            WildEnumerator = new BaseWildEnumerator(TexasOilConstants.WILD_ICON_INDEX);

            FooterType = FooterType.MinMaxGameFeatures;
            SceneVersion = SceneVersion.OLD_SCENE_VERSION;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            // Passes SuperSymbols as the symbol list; symbolReels keeps its null default.
            return new TexasOilIconEnumerator(ReelCount, LineCount, SuperSymbols,  CorrectionFunc);
        }
    }
}
