/*
 * Holds the counter ids, sumo icon ids and their win indexes, the random wild icon id, and a sumo
 * step delay.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot236 {
    public interface ISlot236Config {
        String FreeSpinsCounterId { get; }
        String WildsCounterId { get; }
        IList<int> SumoIconIds { get; }
        int RandomWildIconId { get; }
        IDictionary<int, int> SumoIconsWinIndexes { get; }
        int SumoStepDelay { get; }
    }
}
