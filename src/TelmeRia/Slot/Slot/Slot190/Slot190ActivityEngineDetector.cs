/*
 * Treats a feature as started when the base rule says so, or when the current response has respins
 * and the previous one had none.
 */
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190ActivityEngineDetector : FeatureActivityEngineDetector
    {
        public Slot190ActivityEngineDetector(string featureType) : base(featureType) { }

        protected override bool IsFeatureStart(SpinResponse current, SpinResponse prevoius)
        {
            // Because && binds tighter than ||, the respin check needs a previous response; the
            // first response after load only gets the base rule.
            return base.IsFeatureStart(current, prevoius) || current.ReSpinCount > 0 && prevoius != null && prevoius.ReSpinCount == 0;
        }
    }
}
