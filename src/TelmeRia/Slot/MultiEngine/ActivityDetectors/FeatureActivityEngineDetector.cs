using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// Active while the response carries a feature of its trigger type, and on the spin that starts
    /// the feature (the first response with it after one without); a subclass may count more spins
    /// as the start.
    /// </summary>
    public class FeatureActivityEngineDetector : IActivityEngineDetector
    {
        private readonly string _featureType;

        public FeatureActivityEngineDetector(string featureType)
        {
            _featureType = featureType;
        }

        public virtual bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous = null)
        {
            return IsFeatureStart(current, previous) || current.IsFeatureExists(_featureType);
        }

        protected virtual bool IsFeatureStart(SpinResponse current, SpinResponse previous)
        {
            return current.IsFeatureExists(_featureType) && (previous == null || !previous.IsFeatureExists(_featureType));
        }
    }
}
