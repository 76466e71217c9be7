/*
 * Response condition that ignores the current and previous spin responses and returns the Good
 * Fortune provider's IsFeatureActive, which lets the state machine branch on it.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    public class Slot269FeatureSpinCondition<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
    {
        private readonly ISlot269GoodFortuneDataProvider _provider;

        public Slot269FeatureSpinCondition(ISlot269GoodFortuneDataProvider provider)
        {
            _provider = provider;
        }

        public bool IsSatisfied(TResponse current, TResponse previous)
        {
            return _provider.IsFeatureActive;
        }
    }
}
