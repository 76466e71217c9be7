/*
 * Configures this slot as six reels by six lines, with one super symbol, four low icons used as
 * random fillers, and the wild icon. It uses V3 scenes and shows no footer in mini-games.
 * CreateIconEnumerator passes its Parameters object, so the enumerator reads the character and the
 * two-wild flag from it when drawing symbols.
 */
#region Imports
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using System.Collections.Generic;
#endregion

namespace TelmeRia.Slot.Slot.Slot106
{
    class Slot106SlotParams : SymbolIconsSlotParams
    {
        public Slot106ReelParams Parameters { get; }

        public Slot106SlotParams(Slot106ReelParams parameters)
        {
            Parameters = parameters;
            LineCount = 6;
            ReelCount = 6;

            SuperSymbols = new List<Symbol>()
            {
                new Symbol(Slot106ReelParams.BonusId, Slot106ReelParams.WildId, 1)
            };

            LowIcons = new List<int>()
            {
                10,
                11,
                12,
                13
            };

            WildIcons = new List<IconDescr>()
            {
                new IconDescr(Slot106ReelParams.WildId , 1)
            };

            SceneVersion = SceneVersion.V3;
            ShowFooterInMiniGame = false;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot106IconEnumerator(ReelCount, LineCount, SuperSymbols, CorrectionFunc, Parameters);
        }
    }
}
