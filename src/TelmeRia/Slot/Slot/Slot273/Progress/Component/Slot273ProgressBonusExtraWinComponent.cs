/*
 * Records the kind of extra win on the current spin response. A BonusExtraWin event copies its own
 * WinType, and an OnBonus event sets ExtraWinType.Bonus. The component joins the event aggregator
 * after the base subscription and leaves before the base unsubscription, so the two registrations
 * are undone in reverse order.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot273.Progress.Component
{
    public class Slot273ProgressBonusExtraWinComponent : SlotComponent,
        IListener<SlotEvents.BonusExtraWin>, IListener<SlotEvents.OnBonus>
    {
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        private readonly IEventAggregator _eventAggregator;

        public Slot273ProgressBonusExtraWinComponent(IResponseProvider<SpinResponse> spinResponseProvider, IEventAggregator eventAggregator)
        {
            _spinResponseProvider = spinResponseProvider;
            _eventAggregator = eventAggregator;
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

        public void Handle(SlotEvents.BonusExtraWin message)
        {
            // Both handlers write the same field, so whichever event arrives last in a spin
            // decides the stored WinType.
            _spinResponseProvider.Current.WinType = message.WinType;
        }

        public void Handle(SlotEvents.OnBonus message)
        {
            _spinResponseProvider.Current.WinType = ExtraWinType.Bonus;
        }
    }
}
