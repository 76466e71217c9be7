/*
 * Event with a settable map from jackpot id to a long value.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class GetJackpotsEvent
    {
        public Dictionary<int, long> JackpotValues { get; set; }
    }
}
