/*
 * Produces the icon for each reel position by taking the base enumerator's pick, swapping it
 * through the smart fake reel replacement rules, and then turning active multiplier icons into
 * their inactive form on reels past the one the current feature bet reaches.
 */
using System;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Components.FeatureBet;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot262.IconEnumerator
{
    internal class Slot262IconEnumerator : DefaultIconEnumerator
    {
        private readonly ISlot262MultipliersConfig _multipliersConfig;
        private readonly ISlot262SmartFakeReelsConfig _smartFakeReelsConfig;
        private readonly FeatureBetFeatureManager _betManager;

        /// <summary>
        /// Highest reel index whose multiplier icons stay active; it is read from the feature bet
        /// manager on every call, so a feature bet change affects the next icon produced.
        /// </summary>
        private int LastAllowedReel => _betManager.FeatureBetId;

        public Slot262IconEnumerator(ISlot262RegularConfig regularConfig, ISlot262MultipliersConfig multipliersConfig, ISlot262SmartFakeReelsConfig smartFakeReelsConfig, FeatureBetFeatureManager betManager)
            : base(regularConfig.ReelCount, regularConfig.LineCount)
        {
            _multipliersConfig = multipliersConfig;
            _smartFakeReelsConfig = smartFakeReelsConfig;
            _betManager = betManager;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            int nextIconIndex = base.GetNext(reelIndex, enumerationIndex);

            // Replacement runs first, so an icon swapped in here is still subject to the inactive
            // mapping below.
            if (_smartFakeReelsConfig.IconReplaceRules.TryGetValue(nextIconIndex, out var nextIcons))
            {
                nextIconIndex = nextIcons.RandomElement();
            }

            if (reelIndex > LastAllowedReel)
            {
                // The active and inactive lists are matched by position: an active icon at index 2
                // becomes the inactive icon at index 2. With LastAllowedReel 1, reels 2 and up get
                // the inactive form, and icons not in the active list pass through unchanged.
                int iconListIndex = _multipliersConfig.RegularActiveMultiplierIcons.IndexOf(nextIconIndex); 
                if (iconListIndex >= 0)
                    return _multipliersConfig.RegularInactiveMultiplierIcons[iconListIndex];
            }

            return nextIconIndex;
        }
    }
}
