/*
 * Collect reply for a book pick that adds the free spins mode, multiplier and progressive states.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot270.Book
{
    public class Slot270CollectResponse : FarmCollectResponse
    {
        public int freeSpinModeId { get; set; }
        public int freeSpinsMultiplier { get; set; }
        public List<ProgressiveState> progressiveStates { get; set; }
    }
}
