/*
 * Supplies reel icons for spins. Each icon drawn by the default enumerator is looked up in the
 * smart-fake-reels replace rules and, if a rule exists, swapped for a random pick from that rule's
 * list.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot264
{
    public class Slot264IconEnumerator : DefaultIconEnumerator
    {
        private readonly ISlot262SmartFakeReelsConfig _smartFakeReelsConfig;

        public Slot264IconEnumerator(int reelCount, int lineCount, ISlot262SmartFakeReelsConfig smartFakeReelsConfig)
            : base(reelCount, lineCount)
        {
            _smartFakeReelsConfig = smartFakeReelsConfig;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            return ReplaceIcons(reelIndex, enumerationIndex);
        }

        private int ReplaceIcons(int reelIndex, uint enumerationIndex)
        {
            var regularIcon = base.GetNext(reelIndex, enumerationIndex);

            // The pick is not looked up again, so a replacement icon that has its own rule is
            // never replaced a second time.
            if (_smartFakeReelsConfig.IconReplaceRules.TryGetValue(regularIcon, out var replaceIcons))
            {
                regularIcon = replaceIcons.RandomElement();
            }

            return regularIcon;
        }
    }
}
