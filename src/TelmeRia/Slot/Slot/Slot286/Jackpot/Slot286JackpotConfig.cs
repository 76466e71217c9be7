/*
 * Holds this slot's jackpot settings: which jackpots animate their counters, which numeric index
 * maps to each named jackpot, and the buffer size and timing values read by the counter provider
 * and panel items.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotConfig : IJackpotMappingConfig, IJackpotConfig
    {
        public IDictionary<NamedJackpot, bool> JackpotCounting { get; set; } = new Dictionary<NamedJackpot, bool>
        {
            {NamedJackpot.Mini, false},
            {NamedJackpot.Minor, false},
            {NamedJackpot.Major, true},
            {NamedJackpot.Grand, true}
        };

        /// <summary>
        /// The keys are the indices this slot uses for its four jackpots; the data provider creates
        /// one item for each entry.
        /// </summary>
        public IDictionary<int, NamedJackpot> JackpotIndexNames { get; set; } = new Dictionary<int, NamedJackpot>
        {
            {13, NamedJackpot.Mini},
            {14, NamedJackpot.Minor},
            {15, NamedJackpot.Major},
            {16, NamedJackpot.Grand}
        };

        public int JackpotDigitsBufferSize { get; set; } = 50;
        public int JackpotCountingDelta { get; set; } = 300;
        public int JackpotShiftDuration { get; set; } = 100;
        public int JackpotPopupDelay { get; set; } = 1000;
    }
}
