/*
 * Skips the base experience update for any spin where the condition resolved under
 * "IsAnyMultipleFeatureSpin" holds for the current and previous responses. Every other spin falls
 * through to the inherited update.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot276
{
    internal class Slot276ExperienceComponent : ExperienceComponent
    {
        private readonly IResponseCondition<SpinResponse> _isAnyFeatureSpinOrFreeSpinsNext;
        public Slot276ExperienceComponent(IConditionProvider conditionProvider)
        {
            // Resolved once at construction, so the same condition instance is checked on every
            // spin.
            _isAnyFeatureSpinOrFreeSpinsNext = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsAnyMultipleFeatureSpin");
        }

        protected override void UpdateExperience(SpinResponse current, SpinResponse previous)
        {
            if (_isAnyFeatureSpinOrFreeSpinsNext.IsSatisfied(current, previous))
            {
                return;
            }
            base.UpdateExperience(current, previous);
        }
    }
}
