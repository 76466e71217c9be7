/*
 * Reports the current slot id and whether the game is currently in a slot.
 */
namespace TelmeRia.Shared.Slot
{
    public interface ICurrentSlotIdStorage
    {
        int CurrentSlotId { get; }

        bool IsInSlot { get; }
    }
}
