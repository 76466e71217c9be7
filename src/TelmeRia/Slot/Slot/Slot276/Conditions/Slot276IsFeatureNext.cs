/*
 * A response condition that is satisfied when the current response's next free-spin feature id
 * equals the id given at construction. If there is no next feature, null never equals an int, so
 * the result is false.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276.Conditions
{
    public class Slot276IsFeatureNext<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
    {
        private readonly int _featureId;

        public Slot276IsFeatureNext(int featureId)
        {
            _featureId = featureId;
        }

        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            return current.GetFreeSpinFeaturesNextFeature()?.NextFeatureId == _featureId;
        }
    }
}
