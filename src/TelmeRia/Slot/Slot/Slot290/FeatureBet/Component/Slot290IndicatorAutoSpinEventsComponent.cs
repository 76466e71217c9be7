/*
 * Starts listening on the feature-bet indicator button again when an auto-spin End message
 * arrives, but only outside free spins. The component registers with the event aggregator on
 * Subscribe and removes itself on Unsubscribe. The idle-state component skips listening during
 * autospins, so this handler is where listening resumes after End.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.AutoSpinEvents;
using Slots.Common;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Slot.Slot.Slot290.FeatureBet.Component
{
    public class Slot290IndicatorAutoSpinEventsComponent : SlotComponent, IListener<End>
    {
        readonly IEventAggregator _eventAggregator;
        readonly ISlotStateProvider _slotStateProvider;
        readonly ISlot290FeatureBetIndicatorButtonListener _buttonListenerListener;
        
        public Slot290IndicatorAutoSpinEventsComponent(IEventAggregator eventAggregator, 
            ISlot290FeatureBetIndicatorButtonListener buttonListenerListener, ISlotStateProvider slotStateProvider)
        {
            _eventAggregator = eventAggregator;
            _buttonListenerListener = buttonListenerListener;
            _slotStateProvider = slotStateProvider;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }
        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }
        
        public void Handle(End message)
        {
            // In free spins the button is left unlistened after End.
            if (!_slotStateProvider.IsFreespins)
            {
                _buttonListenerListener.ListenButton();
            }
        }
    }
}
