/*
 * Lets a condition on the current and previous spin responses serve as an engine activity
 * detector, so an engine is active whenever the condition is satisfied.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Shared.Slot.MultiEngine.ActivityDetectors
{
    public class ActivityConditionEngineAdapter : IActivityEngineDetector
    {
        private readonly ICondition<SpinResponse, SpinResponse> _condition;

        public ActivityConditionEngineAdapter(ICondition<SpinResponse, SpinResponse> condition)
        {
            _condition = condition;
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            // The visible reels are not consulted.
            return _condition.IsSatisfied(current, previous);
        }
    }
}
