/*
 * Activates the Slot273 feature-bet panel controller at initialization when the condition named
 * IsActiveFeatureBet holds.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component
{
    internal class Slot290IndicatorInitComponent : SlotComponent
    {
        readonly Slot273FeatureBetPanelController _indicatorController;
        readonly ICondition _featureBetActiveCondition;
        
        public Slot290IndicatorInitComponent(IConditionProvider conditionProvider,
            Slot273FeatureBetPanelController indicatorController)
        {
            _indicatorController = indicatorController;
            // The condition is fetched here but only checked in Initialize, so it reflects the
            // state at initialization time; when it is false nothing is deactivated or reset.
            _featureBetActiveCondition = conditionProvider.GetCondition<ICondition>("IsActiveFeatureBet");
        }
        
        public override void Initialize()
        {
            base.Initialize();
            if (_featureBetActiveCondition.IsSatisfied())
            {
                _indicatorController.Activate();
            }
        }
    }
}
