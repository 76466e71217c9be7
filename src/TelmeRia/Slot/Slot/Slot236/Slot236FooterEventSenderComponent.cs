using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// Slot 236's footer events. No file tells what the machine changes, so it sends them as the
    /// common sender does.
    /// </summary>
    internal class Slot236FooterEventSenderComponent : FooterEventSenderComponent
    {
    }
}
