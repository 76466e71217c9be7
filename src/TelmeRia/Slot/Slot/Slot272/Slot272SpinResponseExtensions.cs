using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot272
{
    /// <summary>
    /// Reads the icon mappings a spin response carries, by the features' naming rule (GetXFeature
    /// reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot272SpinResponseExtensions
    {
        public const string MappingTriggerType = "MAPPING_FEATURE";

        public static IList<Slot272IconMappingItem> GetMappingFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot272IconMappingItem>(MappingTriggerType);
        }
    }
}
