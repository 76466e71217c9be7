/*
 * Listens for BetChanged while subscribed and refreshes the super wheel indicator each time it
 * arrives, playing the activation sound first when the indicator is being switched on.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using Slots.Common;
using BetEvents = TelmeRia.Slot.Events.BetEvents;

namespace TelmeRia.Slot.Slot.Slot277.AverageBet
{
    public class Slot277AverageBetIndicatorUpdateComponent : SlotComponent, IListener<BetEvents.BetChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Slot277AverageBetIndicatorController _averageBetIndicatorController;

        public Slot277AverageBetIndicatorUpdateComponent(IEventAggregator eventAggregator, Slot277AverageBetIndicatorController averageBetIndicatorController)
        {
            _eventAggregator = eventAggregator;
            _averageBetIndicatorController = averageBetIndicatorController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Registration follows base subscription, and removal below comes before base
            // unsubscription, so the listener is only active between the two.
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(BetEvents.BetChanged message)
        {
            // The sound check runs before UpdateIndicator because it depends on IsIndicatorEnabled
            // still holding the old state.
            _averageBetIndicatorController.PlayUpdateIndicatorSound();
            _averageBetIndicatorController.UpdateIndicator();
        }
    }
}
