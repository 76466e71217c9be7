using System;

namespace Slots.Common.FeatureChecker
{
    /// <summary>
    /// The feature states the servers sent. No part of this client asks the servers for them yet, so no
    /// state has come and every feature stays off.
    /// </summary>
    public class FeaturesChecker : IFeaturesChecker
    {
        public event Action OnFeaturesStatusUpdated;

        public bool IsEnabled(FeatureType feature) => false;
    }
}
