using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot249
{
    /// <summary>
    /// The default progress of a slot 249 spin.
    /// </summary>
    public static class Slot249SpinResponseExtensions
    {
        public const string DefaultProgressTriggerType = "DEFAULT_PROGRESS_FEATURE";

        /// <summary>
        /// The progress items the free spins panel shows with no feature bet (one per progress id);
        /// empty without the feature.
        /// </summary>
        public static IList<ProgressItem> GetDefaultProgressFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ProgressItem>(DefaultProgressTriggerType);
        }
    }
}
