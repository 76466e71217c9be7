using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot263
{
    /// <summary>
    /// Reads the divine wheel prize a spin response carries, by the features' naming rule
    /// (GetXFeature reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot263SpinResponseExtensions
    {
        public const string DivineWheelTriggerType = "DIVINE_WHEEL_FEATURE";

        /// <summary>
        /// The first prize, or null when the spin did not play the wheel.
        /// </summary>
        public static Slot263DivineWheelItem GetDivineWheelFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot263DivineWheelItem>(DivineWheelTriggerType).FirstOrDefault();
        }
    }
}
