/*
 * Chooses the win message sent after a spin. After a respin spin it sends the current collapsing
 * win amount as both Win values; otherwise it uses the inherited message.
 */
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Slot.Slot137.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot170.Footer
{
    internal class Slot170FooterEventSenderComponent : Slot137FooterEventSenderComponent
    {
        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // This keys on the previous response, so the spin that ends a round, where the current
            // count is zero, also takes this path.
            if (previous != null && previous.ReSpinCount > 0)
            {
                MachineEnvironment.EventAggregator.SendMessageAsync(new Win(current.CollapsingWinAmount,
                    current.CollapsingWinAmount));
            }
            else
            {
                base.SendWinMessage(current, previous);
            }
        }
    }
}
