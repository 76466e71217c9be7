/*
 * Key indicator settings: a key progressive id, bubble hide times, the spin count before the
 * bubble shows, a min/max idle interval and two lists of key progression counts.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config.NRE;
using Newtonsoft.Json.Linq;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    public class Slot237KeyIndicatorConfig : ISlot237KeyIndicatorConfig
    {
        public int KeyProgressiveId { get; set; } = 7;
        public int BubbleHideTime { get; set; } = 5000;
        public int BubbleHideTimeOnStart { get; set; } = 7000;
        public int SpinCountToShowBubble { get; set; } = 50;
        public int IdleMinInterval { get; set; } = 7000;
        public int IdleMaxInterval { get; set; } = 10000;
        /// <summary>
        /// The default lists cover 1 to 5 and 6 to 9, so the second continues where the first
        /// stops.
        /// </summary>
        public IList<int> FirstKeyProgressionCount { get; set; } = new List<int> { 1, 2, 3, 4, 5 };
        public IList<int> SecondKeyProgressionCount { get; set; } = new List<int> { 6, 7, 8, 9 };
    }
}
