/*
 * Holds an int-to-int map of jackpot icon progress ids.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot221 {
    public interface ISlot221JackpotConfig {
        IDictionary<Int32, Int32> JackpotIconsProgressIds { get; }
    }
}
