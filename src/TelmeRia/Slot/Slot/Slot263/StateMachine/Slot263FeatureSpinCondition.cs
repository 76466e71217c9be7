/*
 * Lets a response-driven state-machine transition fire whenever the wheel data provider reports
 * the feature as active. Both responses are ignored, so the answer depends only on the provider's
 * state when the condition is checked.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot263.Wheel;

namespace TelmeRia.Slot.Slot.Slot263.StateMachine
{
    public class Slot263FeatureSpinCondition<TResponse> : IResponseCondition<TResponse>
        where TResponse : SpinResponse
    {
        private readonly ISlot263WheelDataProvider _provider;

        public Slot263FeatureSpinCondition(ISlot263WheelDataProvider provider)
        {
            _provider = provider;
        }

        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            return _provider.IsFeatureActive;
        }
    }
}
