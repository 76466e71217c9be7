using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot268
{
    /// <summary>
    /// Reads the ascending respin counter a spin response carries, by the features' naming rule
    /// (GetXFeature reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot268SpinResponseExtensions
    {
        public const string AscendingReSpinCountTriggerType = "ASCENDING_RE_SPIN_COUNT_FEATURE";

        /// <summary>
        /// The first counter, or null when the spin has none (no respins running).
        /// </summary>
        public static Slot268AscendingReSpinCount GetAscendingReSpinCountFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot268AscendingReSpinCount>(AscendingReSpinCountTriggerType).FirstOrDefault();
        }
    }
}
