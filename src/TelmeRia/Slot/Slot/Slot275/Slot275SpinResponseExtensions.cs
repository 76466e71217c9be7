using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot275
{
    /// <summary>
    /// Reads the free-spins info a spin response carries, by the features' naming rule (GetXFeature
    /// reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot275SpinResponseExtensions
    {
        public const string FreeSpinsInfoTriggerType = "FREE_SPINS_INFO_FEATURE";

        public static IList<Slot275FreeSpinsInfoItem> GetFreeSpinsInfoFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot275FreeSpinsInfoItem>(FreeSpinsInfoTriggerType);
        }
    }
}
