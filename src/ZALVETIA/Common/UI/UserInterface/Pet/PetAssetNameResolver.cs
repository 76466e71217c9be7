/*
 * Returns the pet asset name as a string, using the Holidays name when the CocoonHolidays feature
 * is enabled and the Default name otherwise, checking the feature on each call.
 */
using Slots.Common.FeatureChecker;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public class PetAssetNameResolver
    {
        private readonly IFeaturesChecker _featuresChecker;
        public PetAssetNameResolver(IFeaturesChecker featuresChecker)
        {
            _featuresChecker = featuresChecker;
        }
        public string GetAssetsName()
        {
            return (_featuresChecker.IsEnabled(FeatureType.CocoonHolidays) ? PetAssetName.Holidays : PetAssetName.Default).ToString();
        }
    }
}
