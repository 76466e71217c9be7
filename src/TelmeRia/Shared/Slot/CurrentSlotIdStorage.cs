/*
 * Tracks the current slot id, with -1 as the sentinel for no slot; Reset and IsInSlot both compare
 * against it.
 */
namespace TelmeRia.Shared.Slot
{
    public class CurrentSlotIdStorage : ICurrentSlotIdStorage
    {
        private const int DefaultSlotId = -1;
        
        public bool IsInSlot => CurrentSlotId != DefaultSlotId;
        
        public void Reset() => CurrentSlotId = DefaultSlotId;
        
        public int CurrentSlotId { get; set; } = DefaultSlotId;
    }
}
