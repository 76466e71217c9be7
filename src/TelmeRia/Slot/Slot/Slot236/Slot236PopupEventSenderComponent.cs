using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// Slot 236's free-spin popups. No file tells what the machine changes, so it sends them as the
    /// common sender does.
    /// </summary>
    internal class Slot236PopupEventSenderComponent : PopupEventSenderComponent
    {
    }
}
