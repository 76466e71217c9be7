/*
 * Turns off the footer win message for this slot by overriding the sender with an empty body.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot159
{
    internal class Slot159FooterEventSenderComponent : FooterEventSenderComponent
    {
        protected override void SendWinMessage(SpinResponse current, SpinResponse previous) {}
    }
}
