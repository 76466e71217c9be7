using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot118.Events
{
    /// <summary>
    /// Messages of slot 118's mini slots.
    /// </summary>
    public static class Slot118Events
    {
        /// <summary>
        /// Mini slots open over the reels from FirstMiniSlotIndex (the game zone); the reels in
        /// ReelsWithoutMiniSlots have none.
        /// </summary>
        public class MiniSlotsStarted
        {
            public List<int> ReelsWithoutMiniSlots { get; }

            public int FirstMiniSlotIndex { get; }

            public MiniSlotsStarted(List<int> reelsWithoutMiniSlots, int firstMiniSlotIndex)
            {
                ReelsWithoutMiniSlots = reelsWithoutMiniSlots;
                FirstMiniSlotIndex = firstMiniSlotIndex;
            }
        }

        public class MiniSlotsCompleted
        {
        }

        /// <summary>
        /// The engines may be switched to the next game zone now.
        /// </summary>
        public class SwitchEngineAllowedEvent
        {
        }
    }
}
