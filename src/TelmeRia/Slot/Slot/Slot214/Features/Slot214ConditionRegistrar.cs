/*
 * Registers the random-wild and walking-wild conditions with the provider under their constant
 * keys, each backed by a new condition instance.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Slot.Slot214.Moving;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    public class Slot214ConditionRegistrar : IConditionRegistrar
    {
        public void RegisterConditions(IConditionProvider provider)
        {
            provider.RegisterCondition(Slot214Constants.RandomWildActive, new Slot214RandomWildCondition());
            provider.RegisterCondition(Slot214Constants.WalkingWildActive, new Slot214WalkingWildCondition());
        }
    }
}
