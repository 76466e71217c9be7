using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot213
{
    /// <summary>
    /// The rock states of a slot 213 spin.
    /// </summary>
    public static class Slot213SpinResponseExtensions
    {
        public const string StickyStatesTriggerType = "STICKY_STATES_FEATURE";

        /// <summary>
        /// Every sticky rock the spin reports (its row-major cell and state name); empty without the
        /// feature.
        /// </summary>
        public static IList<StickyStateItem> GetStickyStatesFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<StickyStateItem>(StickyStatesTriggerType);
        }
    }
}
