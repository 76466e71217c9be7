using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// The reel nudges of a slot 221 spin.
    /// </summary>
    public static class Slot221SpinResponseExtensions
    {
        public const string NudgingTriggerType = "NUDGING_FEATURE";

        public static IList<ReelNudgingItem> GetNudgingFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ReelNudgingItem>(NudgingTriggerType);
        }

        /// <summary>
        /// Puts the nudged icons in the view reels: each nudged reel then shows the top of its nudging
        /// icons, as the reel engine does once the nudge ends.
        /// </summary>
        public static void ApplyNudging(this SpinResponse response)
        {
            foreach (var item in response.GetNudgingFeature())
            {
                var reel = response.ViewReels[item.ReelId];
                response.ViewReels[item.ReelId] = item.NudgingIcons.Take(reel.Count).ToList();
            }
        }
    }
}
