using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.Progress
{
    /// <summary>
    /// The progress by bet of a spin response.
    /// </summary>
    public static class ProgressByBetSpinResponseExtensions
    {
        public const string ProgressByBetTriggerType = "PROGRESS_BY_BET_FEATURE";

        /// <summary>
        /// One progress per bet; empty without the feature.
        /// </summary>
        public static IList<ProgressByBetItem> GetProgressByBetFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ProgressByBetItem>(ProgressByBetTriggerType);
        }
    }
}
