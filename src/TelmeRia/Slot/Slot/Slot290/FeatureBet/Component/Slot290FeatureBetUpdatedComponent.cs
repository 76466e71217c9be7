/*
 * Keeps the feature-bet panel's active state in step with the bet. After the component has
 * subscribed, each BetChanged event published through the event aggregator re-checks the
 * "IsActiveFeatureBet" condition. The panel controller is then switched on or off to match, so the
 * panel follows the condition on every bet change rather than tracking state itself.
 */
using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using TelmeRia.Slot;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events;
using Slots.Common;


namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component;

internal class Slot290FeatureBetUpdatedComponent : SlotComponent, IListener<BetChanged>
{
    private readonly IEventAggregator _eventAggregator;
    private readonly ICondition _featureBetActiveCondition;
    private readonly Slot273FeatureBetPanelController _indicatorController;

    public Slot290FeatureBetUpdatedComponent(IEventAggregator eventAggregator, IConditionProvider conditionProvider, Slot273FeatureBetPanelController indicatorController)
    {
        _eventAggregator = eventAggregator;
        _indicatorController = indicatorController;
            // The condition is looked up once here and reused, so each BetChanged only calls
            // IsSatisfied.
            _featureBetActiveCondition = conditionProvider.GetCondition<ICondition>("IsActiveFeatureBet");
    }

    public override void Subscribe()
    {
        base.Subscribe();

        _eventAggregator.AddListener(this);
    }

    public override void Unsubscribe()
    {
        // Teardown runs in reverse of Subscribe: the listener is removed before the base class
        // unsubscribes.
        _eventAggregator.RemoveListener(this);
        base.Unsubscribe();
    }

    public void Handle(BetChanged message)
    {
        // Activate or Deactivate is called on every bet change, even when the condition's result
        // has not changed.
        if (_featureBetActiveCondition.IsSatisfied())
            _indicatorController.Activate();
        else
            _indicatorController.Deactivate();
    }
}
