/*
 * Contract for a synchronous step that processes respins recovery.
 */
namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    public interface IReSpinsRecoveryController
    {
        void ProcessRecovery();
    }
}
