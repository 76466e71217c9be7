/*
 * Switches the feature manager's selected feature bet to a different value in its list.
 */
using System.Linq;
using TelmeRia.Slot.Components.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet;

internal class Slot290FeatureBetIndicatorController
{
    private readonly FeatureBetFeatureManager _featureManager;

    public Slot290FeatureBetIndicatorController(FeatureBetFeatureManager featureManager)
    {
        _featureManager = featureManager;
    }

    public void UpdateFeatureBet()
    {
        // This picks the first value whose index differs from the current id and stores that
        // value's index. For values [a, b], id 0 becomes 1 and id 1 becomes 0. With a single
        // value, FirstOrDefault yields the default.
        var nextFeatureBet = _featureManager.FeatureBetValues
            .Where((f, i) => i != _featureManager.FeatureBetId)
            .FirstOrDefault();

        _featureManager.FeatureBetId = _featureManager.FeatureBetValues.IndexOf(nextFeatureBet);
    }
}
