/*
 * Calls the denomination controller's Update on every bet change, listening through the event
 * aggregator while subscribed.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    /// <summary>
    /// Keeps the denomination state in step with the bet: every bet change is checked against the
    /// denomination bet.
    /// </summary>
    public class Slot268DenominationStateComponent : SlotComponent, IListener<BetChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot268DenominationController _denominationController;

        public Slot268DenominationStateComponent(IEventAggregator eventAggregator, Slot268DenominationController denominationController)
        {
            _eventAggregator = eventAggregator;
            _denominationController = denominationController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Added after the base subscribe and removed before the base unsubscribe, so the
            // listener lives inside the base subscription.
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(BetChanged message)
        {
            // The message content isn't read; every bet change leads to the same Update call.
            _denominationController.Update();
        }
    }
}
