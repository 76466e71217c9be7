/*
 * Respin counter panel that also adds itself to the event aggregator, so it receives the Lock It
 * Link start and end events it declares.
 */
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.RespinsSlot;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot190
{
    public class Slot190RespinCounterPanelComponent : RespinCounterPanelComponent,
        IListener<LockItLinkEvents.Start>,
        IListener<LockItLinkEvents.End>
    {
        public Slot190RespinCounterPanelComponent(IRespinCounterNameConvention nameConvention)
            : base(nameConvention)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Registered after the base subscription, which leaves the base class's own
            // subscriptions unchanged.
            MachineEnvironment.EventAggregator.AddListener(this);
        }
    }
}
