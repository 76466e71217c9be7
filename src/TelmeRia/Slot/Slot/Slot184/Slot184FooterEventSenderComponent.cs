/*
 * Footer event sender for Slot184 whose SendWinMessage override is empty, so no win message is
 * sent.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184FooterEventSenderComponent : FooterEventSenderComponent
    {
        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            //do not send
        }
    }
}
