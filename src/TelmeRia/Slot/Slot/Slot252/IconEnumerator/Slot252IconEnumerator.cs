/*
 * Produces the icons shown on fake spinning reels. It takes each icon from the base enumerator and
 * runs it through the replacement rules of the data provider. When an icon is a key in a rule set,
 * it is swapped for a random member of that key's list; otherwise it passes through unchanged.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot252.DataProviders.FakeReels;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot252.IconEnumerator
{
    internal class Slot252IconEnumerator : DefaultIconEnumerator
    {
        private readonly ISlot252FakeReelsDataProvider _dataProvider;
        /// <summary>
        /// When true, the black-pearl rules are skipped, so icons leave GetNext after only the
        /// white-pearl pass.
        /// </summary>
        public bool IsBlackPearlActive { get; set; }

        public Slot252IconEnumerator(Slot252Config slotConfig, ISlot252FakeReelsDataProvider dataProvider) : base(
            slotConfig.Regular.ReelCount, slotConfig.Regular.LineCount)
        {
            _dataProvider = dataProvider;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            int icon = base.GetNext(reelIndex, enumerationIndex);
            icon = TryReplaceIconByRules(icon, _dataProvider.FakeReelsWhitePearlReplaceRules);
            if (IsBlackPearlActive == false)
            {
                // This runs on the result of the white-pearl pass, so an icon produced by a white
                // rule can be replaced again here.
                icon = TryReplaceIconByRules(icon, _dataProvider.FakeReelsBlackPearlReplaceRules);
            }

            return icon;
        }

        private int TryReplaceIconByRules(int icon, IReadOnlyDictionary<int, IList<int>> rules)
        {
            if (rules.TryGetValue(icon, out var iconsToReplace))
            {
                return iconsToReplace.RandomElement();
            }

            return icon;
        }
    }
}
