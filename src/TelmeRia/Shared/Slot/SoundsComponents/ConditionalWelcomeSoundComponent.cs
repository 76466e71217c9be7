using TelmeRia.Core.Conditions;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.SoundsComponents
{
    /// <summary>
    /// The welcome sound of a machine that says itself when it plays: the sound plays only when the
    /// slot starts in its regular spins (its condition "IsRegularSpins"), not when it starts back
    /// into free spins, respins or a bonus.
    /// </summary>
    public class ConditionalWelcomeSoundComponent : WelcomeSoundComponent
    {
        private readonly IConditionProvider _conditionProvider;

        public ConditionalWelcomeSoundComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        public override void OnSlotStarted()
        {
            if (_conditionProvider.GetCondition<ICondition>("IsRegularSpins").IsSatisfied())
                base.OnSlotStarted();
        }
    }
}
