namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    /// <summary>
    /// Registered per lifetime scope by SlotsBaseModule; no file calls a member of it, so it has none.
    /// </summary>
    public class FreeDoubleXpEventSenderController
    {
    }
}
