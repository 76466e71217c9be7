using System;

namespace Slots.Common.FeatureChecker
{
    /// <summary>
    /// Tells which features the servers have switched on.
    /// </summary>
    public interface IFeaturesChecker
    {
        /// <summary>
        /// Raised when the servers send new feature states.
        /// </summary>
        event Action OnFeaturesStatusUpdated;

        bool IsEnabled(FeatureType feature);
    }
}
