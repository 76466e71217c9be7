using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276
{
    /// <summary>
    /// Reads the free-spins features' blocks of a spin response by their trigger type, named after
    /// the accessors as the features' naming rule does (GetXFeature reads the "X_FEATURE" values).
    /// </summary>
    public static class Slot276SpinResponseExtensions
    {
        public const string FreeSpinFeaturesNextTriggerType = "FREE_SPIN_FEATURES_NEXT_FEATURE";
        public const string FreeSpinFeaturesWinTriggerType = "FREE_SPIN_FEATURES_WIN";

        /// <summary>
        /// The next feature the spin announces, or null when it announces none.
        /// </summary>
        public static Slot276NextFeatureItem GetFreeSpinFeaturesNextFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot276NextFeatureItem>(FreeSpinFeaturesNextTriggerType).FirstOrDefault();
        }

        /// <summary>
        /// The features' win of the spin; a spin without the block won nothing in them.
        /// </summary>
        public static Slot276FeaturesWinItem GetFreeSpinFeaturesWin(this SpinResponse response)
        {
            return response.GetFeatureValues<Slot276FeaturesWinItem>(FreeSpinFeaturesWinTriggerType).FirstOrDefault()
                ?? new Slot276FeaturesWinItem();
        }
    }
}
