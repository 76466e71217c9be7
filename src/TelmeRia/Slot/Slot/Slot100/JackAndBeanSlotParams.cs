/*
 * Holds the fixed slot 100 settings used by the respins, bonus and icon code: a grid of 5 reels
 * and 4 lines, the low, super, bonus and wild symbol lists, and the respin icon ids. It also
 * creates the icon enumerator that takes these settings.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanSlotParams : SymbolIconsSlotParams, ICustomBonusGraphicsSlotParams
    {
        /// <summary>
        /// These ids are read by JackAndBeanReSpinsAnimationBuilder: RespinIconId locates the
        /// triggering icons and RespinWildId is drawn on the newly added icons.
        /// </summary>
        public int RespinWildId;
        public int RespinEmptyWildId;
        public int RespinIconId;
        public int RespinAnimId;
        public int RespinStaticOffset;

        public JackAndBeanSlotParams()
        {
            ReelCount = 5;
            LineCount = 4;
            LowIcons = new List<int> { 9, 10, 11, 12, 13 };
            SuperSymbols = new List<Symbol> { new Symbol(1, 2, 1), new Symbol(3, 2, 1) };
            // Icon 2 is both the respin trigger and an entry in WildIcons; RespinAnimId 21 also
            // appears there.
            RespinIconId = 2;
            RespinAnimId = 21;
            RespinEmptyWildId = 26;
            RespinWildId = 16;
            RespinStaticOffset = 5;

            BonusIconsList = new List<int> { 6, 14, 15 };
            WildIcons = new List<IconDescr>
            {
                new IconDescr(0, 1),
                new IconDescr(2, 1),
                new IconDescr(17, 1),
                new IconDescr(21, 1)
            };

            SceneVersion = SceneVersion.V3;
            ShowFooterInMiniGame = false;
        }

        /// <summary>
        /// Getter-only, so it can be set only in the constructor above.
        /// </summary>
        public List<int> BonusIconsList { get; }


        /// <summary>
        /// The enumerator receives the grid size, the super symbols, CorrectionFunc and this
        /// parameter object itself.
        /// </summary>
        public override IIconEnumerator CreateIconEnumerator()
        {
            return new JackAndBeanIconEnumerator(ReelCount, LineCount,
                SuperSymbols,
                CorrectionFunc, this);
        }

    }
}
