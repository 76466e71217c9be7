using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot262
{
    /// <summary>
    /// Reads the icons' pays a spin response carries, by the features' naming rule (GetXFeature
    /// reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot262SpinResponseExtensions
    {
        public const string IconsInfoTriggerType = "ICONS_INFO_FEATURE";

        public static IList<Slot262IconInfoItem> GetIconsInfoFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot262IconInfoItem>(IconsInfoTriggerType);
        }
    }
}
